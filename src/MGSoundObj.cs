/*
 * Per-clip playback state for MGSoundManager: the source and clip, the requested volume before the
 * global volume is applied, a one-shot throttle, loop attachments, a completion callback, and a
 * delay and fade routine. runRoutine is called each frame by the manager and steps whichever
 * SND_ROUTINE flags are set in currentRoutine, clearing each flag when its routine ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class MGSoundObj {
	public string soundName = string.Empty;
	public bool isLooping;
	public AudioClip aClip;
	public AudioSource aSource;

	public List<MGBaseObject> loopAttachments = new List<MGBaseObject>();
	public float minTimeBetweenOneShots = 0.02f;
	public float oneShotTimer;

	public float volume = 1;

	public MGBaseObject soundCompleteCallbackObj;
	public string soundCompleteCallbackMethodName;

	/**
	 * <SND_ROUTINE>
	 *
	 * */
	public float targetVolume = 1;
	public float fromVolume = 1;
	public float fadeLength = 2;
	public bool playAfterDelay = true;

	public SND_ROUTINE currentRoutine;
	public float fadeCurrent;
	public float currentDelay;
	/// <summary>
	/// A pending delay returns early, so a fade set with it does not progress until the delay ends;
	/// in the frame the delay ends it plays or stops the source and falls through into the fade.
	/// The fade is linear on MGTime.deltaTime: from 1 to 0 over 2 seconds, 0.5 seconds in gives 1 +
	/// (0 − 1) × 0.25 = 0.75, times parentVolume. With fadeLength 0 the ratio is capped at 1, so it
	/// jumps to the target and ends.
	/// </summary>
	public void runRoutine ( float parentVolume ) {

		if ( currentRoutine == 0 ) return;

		if ( ( currentRoutine & SND_ROUTINE.delay ) == SND_ROUTINE.delay ) {
			currentDelay -= MGTime.deltaTime;
			if ( currentDelay <= 0f ) {
				if ( playAfterDelay ) {
					aSource.volume = volume*parentVolume;
					aSource.time = 0f;
					aSource.Play();
				} else {
					aSource.Stop();
				}
				currentRoutine &= ~SND_ROUTINE.delay;
			} else {
				return;
			}
		}
		if ( ( currentRoutine & SND_ROUTINE.fade ) == SND_ROUTINE.fade ) {
			fadeCurrent += MGTime.deltaTime;
			if ( fadeCurrent > 0f ) {
				volume = fromVolume + ( ( targetVolume - fromVolume ) * Mathf.Min( fadeCurrent / fadeLength, 1f ) );
			} else {
				volume = fromVolume;
			}
			aSource.volume = volume*parentVolume;
			if ( fadeCurrent >= fadeLength ) {
				currentRoutine &= ~SND_ROUTINE.fade;
			}
		}
	}
}
