/*
 * Sets up the gymkhana level: subInit writes its tuning into static GE_GameEngine fields, with an
 * end speed of 155 and near-zero slowdown. It also sets full sun, a 13-piece track cap, a shorter
 * cleanup step and a small latent grip boost; no music ID is set here.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
public class GE_Gymkhana : GE_BaseGameLevel
{

    protected override void subInit()
    {
        leaderboardID = Data.leaderboard.best_gym; 
        GE_GameEngine.speed_begin = 80f;
        GE_GameEngine.grip_begin = 0.27f;
        GE_GameEngine.slowdown_begin = 0.02f;
        GE_GameEngine.speed_end = 155f;
        GE_GameEngine.grip_end = 0.325f;
        GE_GameEngine.slowdown_end = 0.03f;
        _sunMultiplier = 1f;
        _minTrackPiecesForCoinSpawns = 1;
        _cleanupBackStep = 2;
        _maxTrackPieces = 13;
        _latentGripBoost = 0.025f;
        GE_GameEngine.instance.ResetCameraToDefaultHeight();
    }

    public override void buildTrackSegments()
    {
        base.buildTrackSegments();
    }
}
