/*
 * Sets up a level with the same leaderboard, speed, grip, slowdown, sun, coin-spawn, cleanup and
 * music values that GE_ForestRoad uses. It differs in supplying GE_Assets' coinChina as its coin
 * prefab, and subInit writes the tuning into static GE_GameEngine fields.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class GE_China : GE_BaseGameLevel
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

    protected override Transform GetCoinPrefab()
    {
        return GE_Assets.instance.coinChina;
    }
}
