using UnityEngine;

/// <summary>
/// The game's online check, which purchases and coin rewards wait on. The net counts as verified
/// only after a request to the game's server has really succeeded: it follows the outcome of each
/// load of the server data (MGServerData.LoadFinished), so it is unverified until one succeeds
/// and again after one fails. A component of the game's root object, which must exist before the
/// first server data load finishes; GE_GameSettings copes with its absence.
/// </summary>
public class NetChecker : MonoBehaviour
{
    private static NetChecker _instance;

    public static NetChecker Instance
    {
        get { return _instance; }
    }

    private bool _verified = false;

    void Awake()
    {
        _instance = this;
        MGServerData.LoadFinished += serverDataLoaded;
    }

    void OnDestroy()
    {
        MGServerData.LoadFinished -= serverDataLoaded;
        if (_instance == this)
        {
            _instance = null;
        }
    }

    private void serverDataLoaded(WWW www)
    {
        _verified = (www.error == null);
    }

    public bool isNetVerified()
    {
        return _verified;
    }
}
