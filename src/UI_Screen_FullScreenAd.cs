/*
 * Plays a rewarded video and then leaves for a follow-up destination. openScreen clears the reward
 * flag, asks the ad singleton for video type 1 and restarts a timer, while the screen listens for
 * the reward event whenever it is enabled. A type-1 reward moves on with full credit. A tap after
 * 3 seconds, or 31 seconds without a reward, moves on without it and resets the engine's coin
 * multiplier to 1. The destination is followUpScreen if set, otherwise the one-shot
 * actionAfterComplete, otherwise the game-over screen.
 */
using UnityEngine;
public class UI_Screen_FullScreenAd : UI_Screen_Thumbdrift_Base
{
    /// <summary>
    /// Static and never cleared here, so once set it takes priority over actionAfterComplete for
    /// later ads too.
    /// </summary>
    public static System.Type followUpScreen;

    private float _adTimer;
    private bool _rewardCallbackSuccess;

    public static System.Action actionAfterComplete;


    public override void init()
    {
        base.init();
        _triggerMenuMusic = false;
        validInScreenNavTrail = false;
    }

    protected override void createScreenArrangement()
    {
        base.createScreenArrangement();
        _uiCamera.clearFlags = CameraClearFlags.SolidColor;
        _bg.visible = false;
        animatedUIEnabledOnNewObjects = false;

    }

    public override void openScreen()
    {
        _rewardCallbackSuccess = false;
        // The 31-second fallback in Update waits on the reward callback.
        ZaldatoAds.getInstance().showVideo(1);
        _adTimer = 0;

        base.openScreen();
    }

    public override bool handleUp(int tID, Vector3 tPosition)
    {
        bool result = base.handleUp(tID, tPosition);
        // Taps during the first 3 seconds do not leave the screen.
        if (_adTimer > 3)
            GoToFollowupScreen(false);

        return result;
    }

    public override void Update()
    {
        base.Update();

        _adTimer += MGTime.deltaTime;

        // The flag check keeps this fallback from firing once a reward has already sent the player
        // on.
        if (_adTimer > 31 && _rewardCallbackSuccess == false)
            GoToFollowupScreen(false);
    }

    private void GoToFollowupScreen(bool watchedAdEntirely = true)
    {
        Debug.LogWarning("FINISHED WATCHING AD? " + watchedAdEntirely);
        // Without a full watch, the doubled multiplier set by the coin-doubler screen falls back
        // to 1.
        if (watchedAdEntirely == false && GE_GameEngine.instance != null)
            GE_GameEngine.instance.coinMultiplier = 1;

        watchedAdEntirely = false;

        if (followUpScreen != null)
            MGMenuSystem.instance.openUIScreen(followUpScreen);
        else if (actionAfterComplete != null)
        {
            actionAfterComplete.Invoke();
            // Cleared after running so a later ad does not invoke it again.
            actionAfterComplete = null;
        }
        else
            MGMenuSystem.instance.openUIScreen<UI_Screen_Gameover>();
    }

    private void handleReward(int type)
    {
        // Reward types other than 1 are ignored.
        if(type == 1 )
        {
            UnityEngine.Debug.Log("REWARDLOG-----handleReward");
            _rewardCallbackSuccess = true;
            GoToFollowupScreen(_rewardCallbackSuccess);
        }
    }

    void OnDisable()
    {
        // The handler is attached only while the screen is enabled, so rewards that arrive after
        // it is disabled do not reach it.
        ZaldatoAds.getInstance().onVideoRewarded -= handleReward;
    }
    void OnEnable()
    {
        ZaldatoAds.getInstance().onVideoRewarded += handleReward;
    }
}
