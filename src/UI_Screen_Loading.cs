/*
 * Shows a preloader sprite for a short delay, then opens the screen type stored in the static
 * followUpScreen. createScreenArrangement draws the sprite and starts a countdown. Update
 * subtracts MGTime.deltaTime each frame and calls proceedToMenu once the countdown is at or below
 * zero.
 */
using System;
using UnityEngine;

public class UI_Screen_Loading : UI_Screen_Thumbdrift_Base
{
    private MGBaseObject _loadingSprite;
    private float _loadStartTimer;
    /// <summary>
    /// Delay in seconds; with 0.1 the sprite stays until the frame times add up to 0.1 s.
    /// </summary>
    private float _timeToLoad = 0.1f;

    /// <summary>
    /// Static, so a caller sets it before the countdown ends.
    /// </summary>
    public static Type followUpScreen;

    public UI_Screen_Loading()
    {
    }

    public override void init()
    {
        base.init();
        _triggerMenuMusic = false;
        _handleBackButton = false;
        triggerSoundOnOpen = false;
    }

    protected override void createScreenArrangement()
    {
        resetAnimationData();

        _uiCamera.clearFlags = CameraClearFlags.SolidColor;
        // Turned off only while the preloader sprite is created, so later objects are animated
        // again.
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
        MGMenuSystem.instance.openUIScreen(followUpScreen, String.Empty);
    }
}
