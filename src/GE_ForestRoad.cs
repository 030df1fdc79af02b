/*
 * Sets up the forest road level: subInit writes its begin and end speed, grip and slowdown tuning
 * into static GE_GameEngine fields. It also sets a 0.3 sun multiplier and a two-piece minimum for
 * coin spawns, and picks the forest music.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class GE_ForestRoad : GE_BaseGameLevel
{
    protected override void subInit()
    {
        leaderboardID = Data.leaderboard.best_forest;
        GE_GameEngine.speed_begin = 80f;
        GE_GameEngine.grip_begin = 0.25f;
        GE_GameEngine.slowdown_begin = 0.1f;
        GE_GameEngine.speed_end = 145f;
        GE_GameEngine.grip_end = 0.3f;
        GE_GameEngine.slowdown_end = 0.1f;
        _sunMultiplier = 0.3f;
        _minTrackPiecesForCoinSpawns = 2;
        GE_GameEngine.instance.ResetCameraToDefaultHeight();
        _cleanupBackStep = 4;
        musicID = "td_forestloop";
    }

    public override void buildTrackSegments()
    {
        base.buildTrackSegments();
    }
}
