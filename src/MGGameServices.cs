/*
 * Wraps Google Play Games sign-in, achievements and leaderboards on Android through static methods
 * that share one readiness flag. Initialize checks whether Play services are available, asking the
 * system to repair them if not, and then tries a silent sign-in that falls back to the interactive
 * flow when it fails. Every other call checks isGPSReady or the signed-in account first. When no
 * account is signed in, the show methods start the interactive sign-in instead, while score and
 * achievement calls just skip the request. Results arrive through asynchronous callbacks, and the
 * leaderboard queries return cached entries filled by earlier loads.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

using SA.Android.Utilities;
using SA.Android.GMS;

using SA.Android.GMS.Auth;
using SA.Android.GMS.Common;

using SA.Android.GMS.Games;
using SA.Android.App;
using SA.Foundation.Templates;
using SA.Android.Content;

public class MGGameServices
{
    /// <summary>
    /// Stored by Initialize.
    /// </summary>
    static string[] leaderboardIDs;

    /// <summary>
    /// Set true once Play services are available, or once an interactive sign-in succeeds; cleared
    /// when the availability repair fails.
    /// </summary>
    static bool isGPSReady = false;

    /// <summary>
    /// Starting at -60 makes TimeSinceLeaderboardRefresh read 60 seconds more than the time since
    /// startup while this field keeps that value: at 5 s it returns 65.
    /// </summary>
    static float lastLeaderboardRefreshTime = -60f;

    public static float TimeSinceLeaderboardRefresh { get { return Time.realtimeSinceStartup - lastLeaderboardRefreshTime; } }

    public static bool isReady { get { return isGPSReady; } }
   
    /// <summary>
    /// The IDs are stored after InitAndroid returns while sign-in may still be running, so isReady
    /// can be true before any account is available.
    /// </summary>
    public static void Initialize( string[] leaderboardIDs )
    {
        Debug.Log("MGGS: Initialize ");
        InitAndroid();
        MGGameServices.leaderboardIDs = leaderboardIDs;
    }

    /// <summary>
    /// True only when Play services were found and the platform already reports a signed-in
    /// account.
    /// </summary>
    public static bool IsSignedIn()
    {
        if (!isGPSReady) { return false; }
        if (AN_GoogleSignIn.GetLastSignedInAccount() == null) { return false; }
        return true;
    }
    /// <summary>
    /// When availability needs repair, isGPSReady is still false here, so the silent sign-in is
    /// left to the repair callback.
    /// </summary>
    static void InitAndroid()
    { 
        CheckForGPSAvailabilty();
       
        if( isGPSReady )
            SilentLogin();
    }

    //Checks if the user has the Google Play Store to play games, automatically used on init
    static void CheckForGPSAvailabilty()
    {
        // Only the SUCCESS code counts as available; every other result goes to the repair
        // request.
        int isGpsReady = AN_GoogleApiAvailability.IsGooglePlayServicesAvailable();
        if (isGpsReady == AN_ConnectionResult.SUCCESS)
        {
            Debug.Log("Logged in succesfully");
            isGPSReady = true;
        }
        else
        {
            Debug.Log("Google API not available on this device");
            // The repair callback runs later, so isGPSReady stays false until it reports success.
            AN_GoogleApiAvailability.MakeGooglePlayServicesAvailable(delegate (SA_Result result)
            {
                if (result.IsSucceeded)
                {
                    Debug.Log("Issue resolved, can now use Google Play services");
                    isGPSReady = true;
                    SilentLogin();

                }
                else
                {
                    Debug.Log("Google API still not available");
                    isGPSReady = false;
                }
            });
        }
    }

    /// <summary>
    /// Asks for the player id, email and basic profile on top of the default games options, then
    /// signs in without UI; the result goes to OnSilentSignInCompleted.
    /// </summary>
    static void SilentLogin()
    {
        //Build a Google Sign in Client using default option from GPS
        var optionsBuilder = new AN_GoogleSignInOptions.Builder(AN_GoogleSignInOptions.DEFAULT_GAMES_SIGN_IN);
        //Request the player id token for Google Play Services server integration
        optionsBuilder.RequestId();
        //Request access to the players email address
        optionsBuilder.RequestEmail();
        //Request access to the player public basic profile
        optionsBuilder.RequestProfile();

        AN_GoogleSignInOptions options = optionsBuilder.Build();
        AN_GoogleSignInClient gsi = AN_GoogleSignIn.GetClient(options);

        Debug.Log("Attempting Silent Login");
        gsi.SilentSignIn(OnSilentSignInCompleted);
    }

    //GPS Silent Login Responder
    static void OnSilentSignInCompleted(AN_GoogleSignInResult signInResult)
    {
        Debug.Log("Sign In StatusCode: " + signInResult.StatusCode);
        // On success the games client is pointed at the main activity so popups show at the top
        // centre, and isGPSReady is left as it was; on failure the interactive flow starts before
        // the error is logged.
        if (signInResult.IsSucceeded)
        {
            Debug.Log("Name :" + signInResult.Account.GetDisplayName());
            Debug.Log("Sign In Succeeded");

            //Initialize AN_GamesClient and set popup gravity
            var gamesClient = AN_Games.GetGamesClient();
            gamesClient.SetViewForPopups(AN_MainActivity.Instance);
            gamesClient.SetGravityForPopups(AN_Gravity.TOP | AN_Gravity.CENTER_HORIZONTAL);
        }
        else
        {
            DefaultLogin();
            Debug.Log("Sign In failed: " + signInResult.Error.FullMessage);
        }
    }

    /// <summary>
    /// Opens the sign-in UI with the default games options only, without the extra id, email and
    /// profile requests of the silent path.
    /// </summary>
    static void DefaultLogin()
    {
        //Check in case the CheckForAvailability step has not been called yet. 
        if (!isGPSReady) { return; }

        //Build a Google Sign in Client using default option from GPS
        var optionsBuilder = new AN_GoogleSignInOptions.Builder(AN_GoogleSignInOptions.DEFAULT_GAMES_SIGN_IN);

        AN_GoogleSignInOptions options = optionsBuilder.Build();
        AN_GoogleSignInClient gsi = AN_GoogleSignIn.GetClient(options);

        Debug.Log("Starting the default Sign in flow");
        gsi.SignIn(OnSignInCompleted);
    }

    //Flow being defined for signing in
    static void OnSignInCompleted(AN_GoogleSignInResult signInResult)
    {
        Debug.Log("Sign In StatusCode: " + signInResult.StatusCode);
        // A successful interactive sign-in sets the same popup placement as the silent path and
        // marks Play services ready.
        if (signInResult.IsSucceeded)
        {
            //Initialize AN_GamesClient and set popup gravity
            var gamesClient = AN_Games.GetGamesClient();
            gamesClient.SetViewForPopups(AN_MainActivity.Instance);
            gamesClient.SetGravityForPopups(AN_Gravity.TOP | AN_Gravity.CENTER_HORIZONTAL);

            //We can now use Google Play services, and if silent, show leaderboards and achievements
            isGPSReady = true;

            Debug.Log("Sign In Succeeded");
            Debug.Log("Name :" + signInResult.Account.GetDisplayName());
        }
        else
        {
            Debug.Log("Sign In failed: " + signInResult.Error.FullMessage);
        }
    }
    #region UIReaction
    public static void ShowAchievemnts()
    {
        ShowAchievementsAndroid();
    }

    public static void ShowLeaderboard( string id )
    {
        ShowLeaderboardAndroid( id );
    }

    public static void ShowLeaderboards()
    {
        ShowLeaderboardsAndroid();
    }
    #endregion

    #region Achievement
    /// <summary>
    /// Unlocks the achievement outright; UnlockAchievement skips it when no account is signed in.
    /// </summary>
    public static void SetAchievement(string id)
    {
        UnlockAchievement(id);        
    }

    /// <summary>
    /// When no account is signed in, this starts the interactive sign-in and shows nothing, so the
    /// caller has to ask again after sign-in finishes.
    /// </summary>
    public static void ShowAchievementsAndroid()
    {
        if ( !isGPSReady ) { return; }

        if (IsSignedIn())
        {
            Debug.Log("Trying to get Achievements");
            var achievements = AN_Games.GetAchievementsClient();
            achievements.GetAchievementsIntent(delegate (AN_IntentResult result)
            {
                if (result.IsSucceeded)
                {
                    AN_Intent intent = result.Intent;
                    // The intent is launched through a proxy activity so the result comes back
                    // here, and the proxy is finished once the achievements screen closes.
                    var proxy = new AN_ProxyActivity();
                    proxy.StartActivityForResult(intent, delegate (AN_ActivityResult intentResult)
                    {
                        proxy.Finish();
                        Debug.Log("Succesfully got Achievements");
                    });
                }
                else
                {
                    Debug.Log("Failed to Get Achievements Intent " + result.Error.FullMessage);
                }
            });
        }
        else
        {
            DefaultLogin();
        }
    }

    #endregion
    #region Leaderboard Score Submission

    /// <summary>
    /// Checks only availability here; SubmitScoreAndroid then needs a signed-in account, and
    /// without one the score is logged and dropped, not queued.
    /// </summary>
    public static void SubmitScore( int score, string id )
    {
        if( isReady)
        {
            SubmitScoreAndroid( score, id );
        }
    }

    static void SubmitScoreAndroid( int score, string leaderboardID )
    {
        if( IsSignedIn() )
        {
            var leaderboards = AN_Games.GetLeaderboardsClient();
            Debug.Log("Starting Score Submission");

            // Sends with the tag "Tag" and waits for the result; on failure it resends once with
            // an empty tag through a call that takes no callback, so the outcome of the second
            // attempt is never seen.
            leaderboards.SubmitScoreImmediate( leaderboardID, score, "Tag", delegate ( AN_LinkedObjectResult<AN_ScoreSubmissionData> result ) 
                { 
                    if (result.IsSucceeded) 
                    { 
                        AN_ScoreSubmissionData scoreData = result.Data; 
                        Debug.Log( "Submit Score Immediate return success" ); 
                    } 
                    else 
                    { 
                        Debug.Log("Failed to send score data");
                        leaderboards.SubmitScore( leaderboardID, score, "" );
                        Debug.Log("tried sending score again");
                    } 
                });
        }
        else
        {
            Debug.Log( "User not signed in" );
        }
    }

    #endregion

    #region Leaderboard Score Getting

    //UI Display of leaderboards (built in UI from Google Play services).
    static void ShowLeaderboardAndroid( string leaderboardId )
    {
        // Same flow as the achievements screen for one leaderboard id: sign-in first if needed,
        // otherwise the intent is launched through a proxy activity that is finished when the
        // screen closes.
        if ( !isGPSReady ) { return; }

        if ( IsSignedIn() )
        {
            Debug.Log("Starting to get Leaderboards");
            var leaderboards = AN_Games.GetLeaderboardsClient();
            leaderboards.GetLeaderboardIntent( leaderboardId, delegate (AN_IntentResult result)
            {
                if (result.IsSucceeded)
                {
                    AN_Intent intent = result.Intent;
                    var proxy = new AN_ProxyActivity();
                    proxy.StartActivityForResult(intent, delegate (AN_ActivityResult intentResult)
                    {
                        Debug.Log("Succesfully got leaderboard, should be sohwing");
                        proxy.Finish();
                    });
                }
                else
                {
                    Debug.Log("Failed to Get leaderboards Intent " + result.Error.FullMessage);
                }
            });
        }
        else
        {
            DefaultLogin();
        }
    }

    /// <summary>
    /// Like ShowLeaderboardAndroid, but opens the list of all leaderboards.
    /// </summary>
    public static void ShowLeaderboardsAndroid()
    {
        if (!isGPSReady) { return; }

        if (IsSignedIn())
        {
            Debug.Log("Starting to get Leaderboards");
            var leaderboards = AN_Games.GetLeaderboardsClient();
            leaderboards.GetAllLeaderboardsIntent(delegate (AN_IntentResult result)
            {
                if (result.IsSucceeded)
                {
                    AN_Intent intent = result.Intent;
                    var proxy = new AN_ProxyActivity();
                    proxy.StartActivityForResult(intent, delegate (AN_ActivityResult intentResult)
                    {
                        Debug.Log("Succesfully got leaderboard, should be sohwing");
                        proxy.Finish();
                    });
                }
                else
                {
                    Debug.Log("Failed to Get leaderboards Intent " + result.Error.FullMessage);
                }
            });
        }
        else
        {
            DefaultLogin();
        }
    }

    //Leaderboard Queries
    // The top scores load asynchronously, so each query starts a new load and returns the top
    // entry that the last finished load for that leaderboard brought.
    static Dictionary<string, AN_LeaderboardScore> dailyBestEntries = new Dictionary<string, AN_LeaderboardScore>();
    /// <summary>
    /// Daily and all-time entries are cached separately, but the score query and the player query
    /// for one period share an entry, so either one refreshes both.
    /// </summary>
    static Dictionary<string, AN_LeaderboardScore> allTimeBestEntries = new Dictionary<string, AN_LeaderboardScore>();

    public static int GetDailyBest(string leaderboardID)
    {
        // Until a load for this id has finished, the dictionary has no entry and 0 is returned.
        int currentHighScore = 0;
        int numOfBestToGet = 1;
        AN_LeaderboardsClient leaderboards = AN_Games.GetLeaderboardsClient();
        leaderboards.LoadTopScores(leaderboardID, numOfBestToGet, delegate (AN_LinkedObjectResult<AN_LeaderboardScores> result) {
            if (result.IsSucceeded)
            {
                // An empty result leaves the previous entry in place instead of clearing it.
                if (result.Data.Scores.Scores.Any())
                    dailyBestEntries[leaderboardID] = result.Data.Scores.Scores[0];
            }
            else
            {
                Debug.Log("Failed to Load Top Scores " + result.Error.FullMessage);
            }
        });
        AN_LeaderboardScore best;
        if (dailyBestEntries.TryGetValue(leaderboardID, out best))
            currentHighScore = (int)best.RawScore;
        return currentHighScore;
    }

    public static string GetDailyBestPlayer(string leaderboardID)
    {
        // Returns an empty string until a load for this id has finished.
        string currentHighScore = string.Empty;
        int numOfBestToGet = 1;
        AN_LeaderboardsClient leaderboards = AN_Games.GetLeaderboardsClient();
        leaderboards.LoadTopScores(leaderboardID, numOfBestToGet, delegate (AN_LinkedObjectResult<AN_LeaderboardScores> result) {
            if (result.IsSucceeded)
            {
                if (result.Data.Scores.Scores.Any())
                    dailyBestEntries[leaderboardID] = result.Data.Scores.Scores[0];
            }
            else
            {
                Debug.Log("Failed to Load Top Scores " + result.Error.FullMessage);
            }
        });
        AN_LeaderboardScore best;
        if (dailyBestEntries.TryGetValue(leaderboardID, out best))
            currentHighScore = best.ScoreHolderDisplayName;
        return currentHighScore;
    }

    /// <summary>
    /// Same request and caching as GetDailyBest, stored in the all-time dictionary instead.
    /// </summary>
    public static int GetAllTimeBest(string leaderboardID)
    {
        int currentHighScore = 0;
        int numOfBestToGet = 1;
        AN_LeaderboardsClient leaderboards = AN_Games.GetLeaderboardsClient();
        leaderboards.LoadTopScores( leaderboardID, numOfBestToGet, delegate ( AN_LinkedObjectResult<AN_LeaderboardScores> result ) {
            if( result.IsSucceeded )
            {
                if( result.Data.Scores.Scores.Any() )
                    allTimeBestEntries[leaderboardID] = result.Data.Scores.Scores[0];
            }
            else
            {
                Debug.Log( "Failed to Load Top Scores " + result.Error.FullMessage );
            }
        } );
        AN_LeaderboardScore best;
        if( allTimeBestEntries.TryGetValue( leaderboardID, out best ) )
            currentHighScore = ( int ) best.RawScore;
        return currentHighScore;
    }

    public static string GetAllTimeBestPlayer( string leaderboardID )
    {
        string currentHighScore = string.Empty;
        int numOfBestToGet = 1;
        AN_LeaderboardsClient leaderboards = AN_Games.GetLeaderboardsClient();
        leaderboards.LoadTopScores( leaderboardID, numOfBestToGet, delegate ( AN_LinkedObjectResult<AN_LeaderboardScores> result ) {
            if( result.IsSucceeded )
            {
                if( result.Data.Scores.Scores.Any() )
                    allTimeBestEntries[leaderboardID] = result.Data.Scores.Scores[0];
            }
            else
            {
                Debug.Log( "Failed to Load Top Scores " + result.Error.FullMessage );
            }
        } );
        AN_LeaderboardScore best;
        if( allTimeBestEntries.TryGetValue( leaderboardID, out best ) )
            currentHighScore = best.ScoreHolderDisplayName;
        return currentHighScore;
    }
    #endregion

    /// <summary>
    /// Both achievement calls send without waiting for a result, and do nothing when no account is
    /// signed in, without starting a sign-in.
    /// </summary>
    public static void RevealAchievement(string achievementID)
    {
        if ( IsSignedIn() )
        {
            var achievements = AN_Games.GetAchievementsClient();
            achievements.Reveal(achievementID);
        }

    }

    public static void UnlockAchievement(string achievementID)
    {
        if ( IsSignedIn() )
        {
            var achievements = AN_Games.GetAchievementsClient();
            achievements.Unlock(achievementID);
        }
    }
}
