/*
 * Transient screen that may show a cross-promotion panel and then hands off to the launch screen.
 * On open it subscribes BannerChanged to the promotion class's panel-active event and initializes
 * that class. It asks for a panel only for players without the gopremium purchase, and only when
 * timesOpenedGame is a multiple of showCrossPromoEvery and above 2. In every other case it moves
 * on at once. Update also forces the hand-off once a five-second countdown runs out.
 */
using UnityEngine;

public class UI_Screen_CrossPromo : UI_Screen_Thumbdrift_Base
{
    /// <summary>
    /// Seconds that Update counts down before it calls BannerChanged(false), whatever the panel
    /// state; once below zero it fires on every frame.
    /// </summary>
    private float _timerWait = 5;

    public override void init()
    {
        base.init();
        validInScreenNavTrail = false;
        _triggerMenuMusic = false;
    }

    protected override void createScreenArrangement()
    {
        _useBG = false;
        base.createScreenArrangement();

        if (_bg != null)
            _bg.visible = false;
    }

    public override void openScreen()
    {
        base.openScreen();
        Debug.Log(CALVAVEX_CrossPromotion.Instance + " : " + GE_GameSettings.timesOpenedGame + " : " +
                  GE_GameSettings.showCrossPromoEvery + " : " + GE_GameSettings.timesOpenedGame + " : " +
                  GE_GameSettings.hasPurchasediAP("gopremium"));
        CALVAVEX_CrossPromotion.CrossPromotionPanelActive += BannerChanged;
        CALVAVEX_CrossPromotion.Initialize();

        if (!GE_GameSettings.hasPurchasediAP("gopremium"))
        {
            // Example with showCrossPromoEvery of 3: opens 3, 6 and 9 qualify, while opens 1 and 2
            // never do.
            if (CALVAVEX_CrossPromotion.Instance != null &&
                GE_GameSettings.timesOpenedGame % GE_GameSettings.showCrossPromoEvery == 0 &&
                GE_GameSettings.timesOpenedGame > 2)
            {
                Debug.Log("CALLED ACTIVATED");

                CALVAVEX_CrossPromotion.Instance.LoadServerData();
                CALVAVEX_CrossPromotion.CreateCrossPromotion();
            }
            else
            {
                BannerChanged(false);
            }
        }
        else
        {
            BannerChanged(false);
        }
    }

    public override void Update()
    {
        base.Update();

        if (_timerWait < 0)
        {
            BannerChanged(false);
        }
        else
        {
            _timerWait -= Time.deltaTime;
        }
    }

    /// <summary>
    /// Only the inactive case acts: a panel closing, or any direct false call, opens the launch
    /// screen; true is ignored.
    /// </summary>
    private void BannerChanged(bool isActive)
    {
        if (!isActive)
        {
            MGMenuSystem.instance.openUIScreen<UI_Screen_Launch>();
        }
    }
}
