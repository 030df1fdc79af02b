/*
 * Plays the animation and destroys itself one update after reaching its last frame, so that frame
 * stays shown for a full update.
 */
using UnityEngine;

public class MGAutoDestructAnim : MGBaseObject
{
	public MGAutoDestructAnim ()
	{}

	bool _finalFrameBuffer;

	public override void init ()
	{
		base.init ();
		framerate = 1;
	}

	public override void Update ()
	{
		base.Update ();
		if (currentFrame >= totalFrames-1) {
			if (_finalFrameBuffer) {

				destruct ();

			}
			_finalFrameBuffer = true;
		}
	}
}
