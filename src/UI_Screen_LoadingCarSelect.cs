/*
 * Same countdown pattern as the generic loading screen, with a 0.05 s delay. When the countdown
 * ends it always opens UI_Screen_CarSelect and passes on this screen's customInputVal. Back-button
 * handling and menu music are turned off in init.
 */
using UnityEngine;

public class UI_Screen_LoadingCarSelect : UI_Screen_Thumbdrift_Base
{
    private MGBaseObject _loadingSprite;
    private float _loadStartTimer;
    /// <summary>
    /// Half the generic loading delay, so the sprite shows for about 0.05 s of MGTime.
    /// </summary>
    private float _timeToLoad = 0.05f;

    public UI_Screen_LoadingCarSelect()
    {
    }

    public override void init()
    {
        base.init();
        _triggerMenuMusic = false;
        _handleBackButton = false;
    }

    protected override void createScreenArrangement()
    {
        resetAnimationData();

        _uiCamera.clearFlags = CameraClearFlags.SolidColor;
        UI_Screen_Thumbdrift_Base.animatedUIEnabledOnNewObjects = false;
        _loadingSprite = createSprite("preloaderGraphic");
        UI_Screen_Thumbdrift_Base.animatedUIEnabledOnNewObjects = true;

        _loadStartTimer = _timeToLoad;
    }

    public override void Update()
    {
        base.Update();

        if (_loadStartTimer > 0)
        {
            _loadStartTimer -= MGTime.deltaTime;
        }
        else
        {
            proceedToMenu();
        }
    }

    private void proceedToMenu(MGUIInteraction uii = null)
    {
        // Passes customInputVal on, so the car select screen receives the value this screen was
        // given.
        MGMenuSystem.instance.openUIScreen<UI_Screen_CarSelect>(customInputVal);
    }
}
