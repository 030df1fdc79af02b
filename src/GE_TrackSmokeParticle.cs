using UnityEngine;

public class GE_TrackSmokeParticle : MGBaseObject {

	private float _invisTimer;
	private float _lifespan = 1f;
	public float scaleUp = 0.035f;
	
	public override void init()
	{
		base.init();
		// Pooled smoke removes itself. refresh restores the lifespan when the particle is reused.
		autoDestruct = true;
		transform.rotation = Quaternion.Euler(new Vector3(MathLib.rsplit * 360f, MathLib.rsplit * 360f, MathLib.rsplit * 360f));
	}
	
	public override void refresh()
	{
		base.refresh();
		_lifespan = 1f;
		_invisTimer = 0f;
	}
	
	public override void Update()
	{
		base.Update();
		
		if (GE_GameEngine.instance.engineMode == ENGINE_MODE.gameplay)
		{
			// Puffs off screen for more than 0.25 s in total are destroyed. _invisTimer is not
			// reset while the puff lives, so time spent invisible adds up across separate periods.
			if (!GetComponent<Renderer>().isVisible)
			{
				_invisTimer += MGTime.deltaTime;
				
				if (_invisTimer > 0.25f)
				{
					this.destruct();
					return;
				}
			}
			
			s += scaleUp * MGTime.deltaP;
			
			// The two damped pulls keep growth soft: each frame moves 20% of the way back, first
			// toward 3 and then toward 2, so s settles near 2.
			if (s > 3f)
			{
				s += (3f - s) * 0.2f;
			}
			if (s > 2f)
			{
				s += (2f - s) * 0.2f;
			}
			
			
			x += vx * MGTime.delta50;
			z += vz * MGTime.delta50;
			// Only vx and vz move the puff, and both decay toward zero.
			vx += (0f -vx) * 0.01f * MGTime.deltaP;
			vz += (0f - vz) * 0.01f * MGTime.deltaP;
			
			// Lifespan 1 drains at twice real time, so a puff lasts about 0.5 s in gameplay.
			_lifespan -= MGTime.deltaTime * 2f;
			
			if (_lifespan < 0)
			{
				this.destruct();
			}
		}
	}
}
