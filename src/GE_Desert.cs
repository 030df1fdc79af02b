/*
 * Sets up the desert level: subInit writes its begin and end speed, grip and slowdown tuning into
 * static GE_GameEngine fields. It also sets a 0.75 sun multiplier and selects the desert
 * leaderboard and music loop.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class GE_Desert : GE_BaseGameLevel
{
    protected override void subInit()
    {
        leaderboardID = Data.leaderboard.best_desert;
        GE_GameEngine.speed_begin = 96f;
        GE_GameEngine.grip_begin = 0.26f;
        GE_GameEngine.slowdown_begin = 0.1f;
        GE_GameEngine.speed_end = 145f;
        GE_GameEngine.grip_end = 0.31f;
        GE_GameEngine.slowdown_end = 0.15f;
        _sunMultiplier = 0.75f;
        _minTrackPiecesForCoinSpawns = 1;
        _cleanupBackStep = 4;
        GE_GameEngine.instance.ResetCameraToDefaultHeight();
        musicID = "td_desertloop";
    }

    public override void buildTrackSegments()
    {
        base.buildTrackSegments();
    }
}
