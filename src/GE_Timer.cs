using System;
using UnityEngine;

/// <summary>
/// The game's clock-tamper check for the timers it anchors on UnbiasedTime (the free car, the
/// share coins). The clock is trusted while it has not been wound back behind the latest time the
/// game has already read from it, a mark kept on the device across runs. Claiming with the clock
/// set forward and then setting it back fails the check until the clock has caught up again.
/// A component of the game's root object; GE_GameSettings copes with its absence.
/// </summary>
public class GE_Timer : MonoBehaviour
{
    private static GE_Timer _instance;

    public static GE_Timer instance
    {
        get { return _instance; }
    }

    private const string _lastSeenKey = "timerLastSeen";

    /// <summary>
    /// Slack for the small corrections a device clock makes by itself. The mark is also stored
    /// only when it has moved on by more than this, not on every read.
    /// </summary>
    private static readonly TimeSpan _tolerance = new TimeSpan(0, 5, 0);

    private DateTime _lastSeen;
    private DateTime _lastStored;

    void Awake()
    {
        _instance = this;
        long ticks;
        if (!long.TryParse(MGLocalStorage.getGlobalString(_lastSeenKey, string.Empty), out ticks))
        {
            ticks = DateTime.MinValue.Ticks;
        }
        _lastSeen = new DateTime(ticks, DateTimeKind.Utc);
        _lastStored = _lastSeen;
    }

    void OnDestroy()
    {
        if (_instance == this)
        {
            _instance = null;
        }
    }

    /// <summary>
    /// False when the clock reads earlier than the mark; otherwise the read moves the mark on.
    /// </summary>
    public bool statusOk()
    {
        DateTime now = UnbiasedTime.Instance.Now().ToUniversalTime();
        if (now + _tolerance < _lastSeen)
        {
            return false;
        }
        if (now > _lastSeen)
        {
            _lastSeen = now;
        }
        if (_lastSeen - _lastStored > _tolerance)
        {
            MGLocalStorage.setGlobalString(_lastSeenKey, _lastSeen.Ticks.ToString());
            _lastStored = _lastSeen;
        }
        return true;
    }
}
