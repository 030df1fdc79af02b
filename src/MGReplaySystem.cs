/*
 * Static entry points for replay recording; in this class every action is empty and both queries
 * report false, so callers see recording as unavailable.
 */
using UnityEngine;
using Facebook.Unity;

public class MGReplaySystem {
    /// <summary>
    /// Read by no code in this class.
    /// </summary>
    public static bool restartRecordingAutomaticallyAfterShare = true;

    private static bool _isSetRecording = false;

    public static bool isAvailable
    {
        get { return false; }
    }

    public static void Initialize(){
    }

    public static void StartRecording(){
    }

    public static void StopRecording(){
    }

    public static void DiscardRecording(){
    }

    public static void ShareRecording(){
    }

    public static bool IsRecording(){
        return false;
    }
}
