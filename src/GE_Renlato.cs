/*
 * Builds a fixed looping track level: subInit splits the piece pool into start-capable and regular
 * pieces and spawns an optional environment at scale 1.75. The first piece requested is a random
 * start piece, or pool entry 0 if there are none; later pieces are random regular pieces that
 * avoid repeating the last piece's name. OnFixedTrackCheck watches the lap trigger on the oldest
 * piece; when it fires, the level appends ten pieces, destroys that piece and suspends lap checks
 * for three seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GE_Renlato : GE_BaseGameLevel
{
    bool _isFirstPiece = true;
    bool _canCheckForLap = true;

    public MGBaseObject environmentPrefab;

    private List<Transform> _startPieces;
    private List<Transform> _regularPieces;

    protected override void subInit()
    {
        leaderboardID = Data.leaderboard.none;
        GE_GameEngine.speed_begin = 95f;
        GE_GameEngine.grip_begin = 0.27f;
        GE_GameEngine.slowdown_begin = 0.05f;
        GE_GameEngine.speed_end = 145f;
        GE_GameEngine.grip_end = 0.33f;
        GE_GameEngine.slowdown_end = 0.1f;
        _sunMultiplier = 0f;
        _minTrackPiecesForCoinSpawns = 0;
        _cleanupBackStep = 4;
        _maxTrackPieces = 1;
        GE_GameEngine.instance.ResetCameraToDefaultHeight();
        musicID = "td_cityloop";

        // Reset here so the next piece request is again treated as the first and lap checks start
        // enabled.
        _isFirstPiece = true;
        _canCheckForLap = true;

        // getTrackPieceTransform reads both lists this fills.
        SeparatePieces();
        CreateEnvironment();

    }

    public override void destruct()
    {
        base.destruct();

    }

    protected override Transform getTrackPieceTransform()
    {
        Transform result = null;

        if(_isFirstPiece)
        {
            _isFirstPiece = false;

            if(_startPieces.Count > 0)
            {
                result = MGTools.getRandomElementFromList(_startPieces);
            }
            else
            {
                result = _piecePool[0];
            }
        }
        else
        {            
            result = MGTools.getRandomElementFromList(_regularPieces);
            // Rerolls at most 21 times while the pick repeats the previous piece's name, and may
            // still return a repeat. With a single regular piece, no reroll is tried.
            if(_regularPieces.Count > 1 && result.name == lastTrackPiece.transform.name)
            {
                int nTimes = 0;
                while(result.name == lastTrackPiece.transform.name)
                {
                    result = MGTools.getRandomElementFromList(_regularPieces);
                    nTimes++;
                    if (nTimes > 20)
                        break;
                }
                
            }
           
        }


        Debug.Log("Add Piece: " + result + " | IsFirstPiece: " + _isFirstPiece);


        return result;
    }

    protected override void OnFixedTrackCheck()
    {
        _trackPieceProgressionValueTotal = 0;
        if (_canCheckForLap && _trackPieces.Count > 0)
        {
            if (_trackPieces[0].lapTrigger == null)
            {
                Debug.LogError("GE_LapTrigger component not found in piece track. This is necessary for fixed tracks");
            }
            else
            {
                if (_trackPieces[0].lapTrigger.crossedLap)
                {
                    Debug.Log("[Renlato] Crossed Lap");
                    // Disabling checks and clearing crossedLap before adding pieces keeps the same
                    // crossing from being handled twice before the coroutine re-enables checking.
                    _canCheckForLap = false;
                    _trackPieces[0].lapTrigger.crossedLap = false;

                    //add new pieces to the track
                    addTrackPieces(10);

                    //remove first piece of the track
                    _trackPieces[0].destruct();
                    _trackPieces.RemoveAt(0);

                    StartCoroutine(ResetCheckForLap());
                }
            }
        }
    }

    private void SeparatePieces()
    {
        _startPieces = new List<Transform>();
        _regularPieces = new List<Transform>();

        GE_TrackPiece trackPiece;
        foreach(Transform t in _piecePool)
        {
            trackPiece = t.GetComponent<GE_TrackPiece>();
            // Each pool entry goes to exactly one list, by its GE_TrackPiece canBeStartPiece flag.
            if(trackPiece.canBeStartPiece)
            {
                _startPieces.Add(t);
            }
            else
            {
                _regularPieces.Add(t);
            }
        }
    }

    private void CreateEnvironment()
    {
        if (environmentPrefab != null)
        {
            MGBaseObject temp = createObj(environmentPrefab.transform);
            temp.transform.SetParent(transform);
            temp.s = 1.75f;
        }
    }

    /// <summary>
    /// Re-enables lap checks after three seconds of scaled time.
    /// </summary>
    IEnumerator ResetCheckForLap()
    {
        yield return new WaitForSeconds(3f);

        _canCheckForLap = true;
    }
}
