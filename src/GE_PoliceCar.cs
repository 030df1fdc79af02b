/*
 * Adds a siren to the player car once the engine's player distance passes 2000 outside the UI. Red
 * and blue flare objects then alternate in size, and the siren sound plays unless in replay or
 * with sound volume at zero. Below that distance, or in the UI, the flares are hidden and the
 * sound stopped.
 */
using UnityEngine;

public class GE_PoliceCar : GE_PlayerCar
{

    public AudioSource sirenSound;
    public GameObject sirenFlareRed;
    public GameObject sirenFlareBlue;

    private float _sirenTimer = 0;

    public override void Update()
    {
        base.Update();
        if (GE_GameEngine.instance != null)
        {
            if (GE_GameEngine.instance.getPlayerDist() > 2000f && !isInUI)
            {
                // siren flares
                sirenFlareRed.SetActive(true);
                sirenFlareBlue.SetActive(true);

                _sirenTimer += MGTime.deltaTime;
                if (replayMode)
                {
                    if (sirenSound.isPlaying)
                        sirenSound.Stop();
                    // In replay, the phase comes from replay time, so the flash timing follows the
                    // replay clock.
                    if (GE_GameEngine.instance != null)
                        _sirenTimer = GE_GameEngine.instance.getReplayTime();
                }

                // There are four phase steps per second: a timer of 0.3 gives 1, which is odd, so
                // red; 0.5 gives 2, which is even, so blue.
                bool isRed = (int)(_sirenTimer * 4) % 2 > 0;

                if (isRed)
                {
                    // Each frame moves each scale a delta25 fraction of the way toward 1 or 0.05,
                    // so the flares ease between sizes rather than snapping.
                    sirenFlareRed.transform.localScale += (Vector3.one - sirenFlareRed.transform.localScale) * MGTime.delta25;
                    sirenFlareBlue.transform.localScale += (Vector3.one * 0.05f - sirenFlareBlue.transform.localScale) * MGTime.delta25;
                }
                else
                {
                    sirenFlareRed.transform.localScale += (Vector3.one * 0.05f - sirenFlareRed.transform.localScale) * MGTime.delta25;
                    sirenFlareBlue.transform.localScale += (Vector3.one - sirenFlareBlue.transform.localScale) * MGTime.delta25;
                }

                // siren sounds
                if (!sirenSound.isPlaying && !replayMode && MGSoundManager.instance._audioSoundVolume > 0)
                    sirenSound.Play();

            }
            else
            {
                // siren flares
                sirenFlareRed.SetActive(false);
                sirenFlareBlue.SetActive(false);

                // siren sounds
                if (sirenSound.isPlaying)
                    sirenSound.Stop();
            }
        }

    }
}
