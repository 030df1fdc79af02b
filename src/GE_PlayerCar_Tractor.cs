/*
 * Tractor car that crawls and bobs early in a run, then eases back to full speed, and puffs
 * exhaust smoke from its pipe about three times a second.
 */
using UnityEngine;
using System.Collections.Generic;

public class GE_PlayerCar_Tractor : GE_PlayerCar {
	private Vector3 _bmLocalP;
	private float _timer;
	private float _pipeTimer;
	public Transform pipeExit;

	public override void init()
	{
		base.init();
		// Rest position of the body mesh, so the bob can be added as an offset each frame.
		_bmLocalP = bodymesh.transform.localPosition;
	}

	public override void Update()
	{
		base.Update();

		if (GE_GameEngine.instance != null) {
			// Never reset here, so it counts the time since updates began with an engine present.
			_timer += MGTime.deltaTime;

			// The slow phase lasts 5 s on the retro track and 60 s elsewhere, and both cases
			// require z > 50.
			if (GE_GameEngine.instance.level == Data.Tracks.retro) {
				if (z > 50 && _timer < 5) {
					// Moves 0.5% of the gap per frame toward 0.025; from 1 this gives 0.995125 on
					// the first frame.
					speedModifier += (0.025f - speedModifier) * 0.005f;
					bodymesh.transform.localPosition = _bmLocalP + new Vector3(0f, Mathf.Sin(_timer * 0.5f) * (0.15f + Random.value * 0.1f), 0f);
				} else {
					speedModifier += (1f - speedModifier) * 0.005f;
				}
			} else {
				if (z > 50 && _timer < 60) {
					speedModifier += (0.025f - speedModifier) * 0.005f;
					bodymesh.transform.localPosition = _bmLocalP + new Vector3(0f, Mathf.Sin(_timer * 0.5f) * (0.15f + Random.value * 0.1f), 0f);
				} else {
					speedModifier += (1f - speedModifier) * 0.005f;
				}
			}

			_pipeTimer += MGTime.deltaTime;
            // Reset to zero rather than reduced, so time past 0.33 s is dropped.
            if (_pipeTimer > 0.33f) {
            	_pipeTimer = 0;

				GE_TrackSmokeParticle tsp = GE_GameEngine.instance.getSmokeParticle();
				float scaleUp = 0.0035f;
					if (tsp != null) {

						Vector3 wheelPos = MGTools.getRandomElementFromList<Vector3>(new List<Vector3>(new Vector3[]{w_model_rl.transform.position, w_model_rr.transform.position}), false);
						tsp.transform.position = pipeExit.transform.position;
						tsp.s = 0.001f + Random.value * Random.value * 0.05f; 
						tsp.scaleUp = scaleUp;
						// Adds up to twice the car's velocity; x and z then each change by rsplit
						// times a quarter of that component.
						Vector3 newP = velocity * 0.5f;
						newP += velocity * 1.5f * 1.0f;
						tsp.vx = newP.x + MathLib.rsplit * (newP.x* 0.25f);
						tsp.vz = newP.z+ MathLib.rsplit * (newP.z* 0.25f);
						tsp.vy = 0.5f;
						MGMeshUtil.setMeshColor(tsp, new Color(1f, 1f, 1f, 1f));
						tsp.clearMeshOnDestruct = true;
				}
            }
		}
	}
}
