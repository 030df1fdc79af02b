/*
 * Tank car that scrolls its tread textures with speed, turns its turret toward its direction of
 * motion, and plays cannon particles at distance milestones or when the right mouse button is
 * pressed.
 */
using UnityEngine;

public class GE_PlayerCar_Tank : GE_PlayerCar {

	[Header("Tank Stuff")]
	public MeshRenderer[] treadRenderers;
	public ParticleSystem[] particleSystems;
	public GameObject _turretObject;
	/// <summary>
	/// Accumulated texture V offset; it keeps growing while the tank drives.
	/// </summary>
	private float _treadOffset;
	private int _lastCannonMilestone;
	public bool _turretIndependent = true;
	public float _turrentRotationSpeed = 1.0f;
	public float uvOffsetSpeed = 0.12f;
	public float uvOffsetSpeedReplay = 0.02f;

	public override void Update()
	{
		base.Update();

		if (GE_GameEngine.instance != null) {
			if (GE_GameEngine.instance._currentMode == ENGINE_MODE.gameplay || GE_GameEngine.instance._currentMode == ENGINE_MODE.boost) {
				
				// Fires once each time the truncated distance reaches a new multiple of 1000 above 900.
				int cannonMilestone = (int)GE_GameEngine.instance.getPlayerDist() / 1000;
				if (cannonMilestone != _lastCannonMilestone) {
					if (cannonMilestone > _lastCannonMilestone && GE_GameEngine.instance.getPlayerDist() > 900) {
						this.FireCannon();
					}
					// Stored even when the milestone drops, so a lower distance does not fire but
					// the next rise can.
					_lastCannonMilestone = cannonMilestone;
				}

				// Grows by speed times uvOffsetSpeed each frame; for example, speed 10 adds 1.2.
				_treadOffset += velocity.magnitude * uvOffsetSpeed;
				this.SetTread(_treadOffset);
			}
		}
		
		if (!isInUI && _turretIndependent && velocity.magnitude > 0 && !replayMode){
			// Eases toward the motion vector turned -90° about the car's up axis; skipped in the
			// UI, in replay mode, or when standing still.
			_turretObject.transform.rotation = Quaternion.Lerp(_turretObject.transform.rotation, Quaternion.LookRotation(Quaternion.AngleAxis(-90f, transform.up) * _motionVec.normalized), _turrentRotationSpeed * MGTime.deltaTime);
		}

		if (Input.GetMouseButtonDown(1) ) {
			this.FireCannon();
		}
	}

	public void SetTread(float offsetValue)
	{
		// Reading .material gives each renderer its own material instance.
		for (int i=0; i<treadRenderers.Length; ++i) {
			treadRenderers[i].material.SetTextureOffset("_MainTex", new Vector2(0f, offsetValue));
		}
	}

	public void FireCannon()
	{
		// At low performance, firing plays no effects.
		if (GE_GameSettings.performanceLevel != GE_GameSettings.PERFORMANCE_LOW) {
			foreach (ParticleSystem ps in particleSystems) {
				ps.Play();
			}
		}
	}

	public override void SetWheelRotation(Quaternion fWheelRotation)
	{
		base.SetWheelRotation(fWheelRotation);
		// Here the tread offset follows the wheel rotation's X Euler angle instead of the
		// accumulated offset.
		this.SetTread(fWheelRotation.eulerAngles.x * uvOffsetSpeedReplay);
	}

}
