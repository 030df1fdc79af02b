/// <summary>
/// Mission goals, per-run counts or times, plus cumulative totals across runs.
/// </summary>
public enum MISSION_TYPE {
	coinCombo,
    coinCollected,
    distance,
    timeOnTrack,
    timeDrifting,
    cumulativeCoins,
    cumulativeDistance,
    cumulativeDrifting,
    
    _END = cumulativeCoins,
};
