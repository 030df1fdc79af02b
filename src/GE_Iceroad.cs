/*
 * Sets up the ice road level: subInit writes low-grip tuning into static GE_GameEngine fields,
 * with grip from 0.11 to 0.18 and speed from 60 to 90. It also adds a larger latent grip boost,
 * caps the track at 14 pieces and flattens fog luma by 0.75.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class GE_Iceroad : GE_BaseGameLevel
{
    protected override void subInit()
    {
        leaderboardID = Data.leaderboard.best_ice;
        GE_GameEngine.speed_begin = 60f;
        GE_GameEngine.grip_begin = 0.11f;
        GE_GameEngine.slowdown_begin = 0.12f;
        GE_GameEngine.speed_end = 90f;
        GE_GameEngine.grip_end = 0.18f;
        GE_GameEngine.slowdown_end = 0.16f;
        _sunMultiplier = 0.5f;
        _minTrackPiecesForCoinSpawns = 1;
        _cleanupBackStep = 2;
        _latentGripBoost = 0.13f;
        _maxTrackPieces = 14;
        _fogLumaFlatten = 0.75f;
        musicID = "td_iceloop";
        GE_GameEngine.instance.ResetCameraToDefaultHeight();
    }

    public override void buildTrackSegments()
    {
        base.buildTrackSegments();
    }
}
