using System;
using UnityEngine;

public class MGTime
{
	/// <summary>
	/// Roughly one 60 Hz frame; six of them, about 0.1 s, is the longest step allowed, so a stall
	/// cannot cause a huge jump.
	/// </summary>
	private const float CLAMP_DT = 0.01666f;
	private const float ANIMATION_FRAME_TIME = 1f;
	
#region Properties
	public static float averageFrameTime
	{
		get
		{
			// Divides by counter; while it is 0 right after an interval reset, the last frame time
			// is returned instead.
			return counter > 0 ? _averageFrameValue / counter : deltaTime;
		}
	}
	
	public static float fps
	{
		get ;
		private set; //fps getter, but private setter.
	}

	public static string fpsToIntString
	{
		get
		{
			return String.Format("{0:F0} FPS", fps);
		}
	}
	
	public static string fpsToFloatString
	{
		get
		{
			return String.Format("{0:F2} FPS", fps);
		}
	}

#endregion
	
	public static void Init()
	{
	}
	
	public static void handleTime()
	{
        float minFrameSlowdown = 6f;
        
        deltaTime = Time.smoothDeltaTime;
        if (deltaTime > CLAMP_DT * minFrameSlowdown)
            deltaTime = CLAMP_DT * minFrameSlowdown;
		
	
        if (Time.timeScale > 0f)
        {
            // timeScale cancels out, so deltaP is deltaTime times 60: one 60 Hz frame gives 1,
            // capped at about 6.
            deltaP = deltaTime * Time.timeScale / (ANIMATION_FRAME_TIME * Time.timeScale / 60f);
            deltaTimeUnscaled = deltaTime / Time.timeScale;
        }
        else
        {
            deltaP = 0f;
			// With time stopped, unscaled time assumes one frame at the target rate, or one
			// 60 Hz frame when no target rate is set.
			deltaTimeUnscaled = Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : CLAMP_DT;
        }

        delta50 = 0.5f * deltaP;
        if (delta50 > 1f)
            delta50 = 1f;

        delta25 = 0.25f * deltaP;
        if (delta25 > 1f)
            delta25 = 1f;

        delta20 = 0.2f * deltaP;
        if (delta20 > 1f)
            delta20 = 1f;

        delta10 = 0.1f * deltaP;
        if (delta10 > 1f)
            delta10 = 1f;

		
        deltaTimeUI = Time.unscaledDeltaTime;
        if (deltaTimeUI > CLAMP_DT * minFrameSlowdown)
			deltaTimeUI = CLAMP_DT * minFrameSlowdown;

        deltaPUI = deltaTimeUI / (1f / 60f);
        delta25UI = 0.25f * deltaPUI;
        delta10UI = 0.1f * deltaPUI;

        if (delta25UI > 1f)
            delta25UI = 1f;
		
		//FPS
		timeleft -= deltaTime;
		// Adds frame rate samples divided by timeScale, so the reported fps drops as timeScale
		// rises; frames with a deltaTime of 0 are skipped.
		if (deltaTime > 0f)
		{
			accum += Time.timeScale/deltaTime;
			++frames;
		}
		
		_averageFrameValue += deltaTime;
		++counter;

		// Interval ended - update fps and start new interval
		if( timeleft <= 0.0 )
		{
			fps = (accum/frames);
			// fps is refreshed every 6.5 seconds of clamped frame time; timeleft starts at 0, so
			// the first frame publishes right away.
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
			
			_averageFrameValue = 0f;
			counter = 0;
		}
	}
	
	////things for the fps counter and averageFrameTime
    private static float accum = 0.0f;
    private static int frames = 0;
    private static float timeleft;
    private static float _averageFrameValue = 0f;
	private static int counter = 0;
	
    private static float updateInterval = 6.5f;
	
	
	
	//default deltaTime is the time from one frame to the next frame
    public static float deltaTime = 0.016f;
	//difference same as deltaTime, but not controlled by timescale
	public static float deltaTimeUnscaled = 0.016f;
	//this is a multiplier for "% change per second", no screenshake included
	public static float deltaP = 0.016f;
	//use this for deltas that are supposed to be very fast (i.e. 50% per second)
	public static float delta50 = 0.016f;
	//use this for deltas that are supposed to be fast (i.e. 25% per second)
	public static float delta25 = 0.016f;
	//i.e. 20% per second
	public static float delta20 = 0.016f;
	//i.e. 10% per second
	public static float delta10 = 0.016f;
	//realtime deltas for UI, not controlled by timescale
    public static float deltaTimeUI = 0.016f; //default UI delta
	public static float deltaPUI = 0.016f;
	public static float delta25UI = 0.016f;
	public static float delta10UI = 0.016f;
	
	
	
	/*
	UnityEngine.Time does not allow for animations to run a different fps than that matching the game's framerate (60 by default)
	Although it is possible to set Application.targetFrameRate == 60, it is not guaranteed.
	Setting it higher than the hardware's output (i.e. 120fps with a 60Hz screen) will still result in a framerate <= 60fps
	*/
}
