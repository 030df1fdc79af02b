/*
 * Sets up the tutorial level with fixed speed, grip and slowdown, where the begin values equal the
 * end values, and an eight-piece track cap.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class GE_Tutorial : GE_BaseGameLevel
{
    protected override void subInit()
    {
        leaderboardID = Data.leaderboard.none;
        GE_GameEngine.speed_begin = 32f;
        GE_GameEngine.grip_begin = 0.21f;
        GE_GameEngine.slowdown_begin = 0.01f;
        GE_GameEngine.speed_end = 32f;
        GE_GameEngine.grip_end = 0.21f;
        GE_GameEngine.slowdown_end = 0.01f;
        _sunMultiplier = 0.05f;
        _maxTrackPieces = 8;
        _cleanupBackStep = 3;
    }

    protected override Transform getTrackPieceTransform()
    {
        // load another track piece

        if (GE_GameEngine.instance.isTutorial && _trackPieces.Count > 2)
        {
            return _piecePool[0];
        }
        else
        {
            return _piecePool[1];
        }
    }

    public override void buildTrackSegments()
    {
        base.buildTrackSegments();
    }
}
