/*
 * Sets up the beach level with its own speed range, far clip distances and camera height. Track
 * pieces are chosen by count: the front cap when no piece exists yet, startTrackPiece as the
 * second, then the base class's choice. Each Update, once the car has passed z 0, the beach
 * follows the car, 75 units lower in x, at the big ground's height plus 1.3 and at its z.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class GE_Retro : GE_BaseGameLevel
{
    public Transform beach;
    public Transform startTrackPiece;
    protected override void subInit()
    {
        leaderboardID = Data.leaderboard.best_retro;
        GE_GameEngine.speed_begin = 90f;
        GE_GameEngine.grip_begin = 0.25f;
        GE_GameEngine.slowdown_begin = 0.1f;
        GE_GameEngine.speed_end = 185f;
        GE_GameEngine.grip_end = 0.3f;
        GE_GameEngine.slowdown_end = 0.1f;
        farClipPlaneHigh = 900;
        farClipPlaneMed = 500;
        farClipPlaneLow = 210;
        _sunMultiplier = 0.7f;
        _minTrackPiecesForCoinSpawns = 2;
        _cleanupBackStep = 4;
        musicID = "td_beachloop";
        GE_GameEngine.instance.gameplayCameraHeight = 4.75f;
    }

    protected override Transform getTrackPieceTransform()
    {
        if (_trackPieces.Count == 1)
            return startTrackPiece;
        else if (_trackPieces.Count == 0)
            return frontCapTransform;
        return base.getTrackPieceTransform();
    }

    public override void Update()
    {
        base.Update();

        if (beach != null && GE_GameEngine.instance.activeCar != null && GE_GameEngine.instance.activeCar.z > 0)
            beach.position = new Vector3(GE_GameEngine.instance.activeCar.transform.position.x - 75, _bigGround.transform.position.y + 1.3f, _bigGround.transform.position.z);
    }
}
