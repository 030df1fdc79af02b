/*
 * Sets up the city level: subInit writes its begin and end speed, grip and slowdown tuning into
 * static GE_GameEngine fields. It also turns the sun multiplier to zero and selects the city
 * leaderboard and music loop.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class GE_City : GE_BaseGameLevel
{

    protected override void subInit()
    {
        leaderboardID = Data.leaderboard.best_city;
        GE_GameEngine.speed_begin = 95f;
        GE_GameEngine.grip_begin = 0.27f;
        GE_GameEngine.slowdown_begin = 0.05f;
        GE_GameEngine.speed_end = 145f;
        GE_GameEngine.grip_end = 0.33f;
        GE_GameEngine.slowdown_end = 0.1f;
        _sunMultiplier = 0f;
        _minTrackPiecesForCoinSpawns = 1;
        _cleanupBackStep = 4;
        GE_GameEngine.instance.ResetCameraToDefaultHeight();
        musicID = "td_cityloop";
    }

    public override void buildTrackSegments()
    {
        base.buildTrackSegments();
    }
    

}
