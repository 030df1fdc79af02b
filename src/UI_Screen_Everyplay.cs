/*
 * Settings screen with one toggle backed by the "useEveryplay" integer in local storage, where a
 * missing value counts as 1 (on). On build, the label and button frame start at On and frame 0,
 * and switch to Off and frame 1 when the stored value is 0 or less. Each release flips the stored
 * value between 1 and 0 and updates the label and frame. It also mirrors the value into GE_Main's
 * override flag.
 */
using UnityEngine;
public class UI_Screen_Everyplay : UI_Screen_Thumbdrift_Base
{
    private MGTextField _tsfxLabel;

    protected override void createScreenArrangement()
    {
        base.createScreenArrangement();

        createBackBtn(false);

        MGBaseObject tsfxBtn = createSprite("gToggleBtn");
        setObjectInteraction(tsfxBtn, handleToggleEveryplay);
        tsfxBtn.x = 120;
        tsfxBtn.y = 0;
        MGTextField tsfxBtnText = createText(GE_CopyDeck.SoundFX, MGTextField.hAlign.center, MGTextField.vAlign.center);
        tsfxBtnText.transform.position = tsfxBtn.transform.position - slantForward * (tsfxBtnText.w2 + tsfxBtn.w2 + 30) + new Vector3(-20, 20, 0);

        _tsfxLabel = createText(GE_CopyDeck.On, MGTextField.hAlign.center, MGTextField.vAlign.center, null, null, 50);
        _tsfxLabel.transform.position = tsfxBtn.transform.position + new Vector3(-18, 30, -50);
        // The On label and frame 0 set above already cover the enabled case, so only the disabled
        // case needs changes.
        if (MGLocalStorage.getInt("useEveryplay", 1) > 0)
        {
        }
        else
        {
            _tsfxLabel.setString(GE_CopyDeck.Off);
            tsfxBtn.setCurrentFrame(1);
        }
    }

    private void handleToggleEveryplay(MGUIInteraction uii)
    {
        if (uii.currentPhase == MGUIInteraction.interactionPhase.up)
        {
            if (MGLocalStorage.getInt("useEveryplay", 1) > 0)
            {
                MGLocalStorage.setInt("useEveryplay", 0);
                _tsfxLabel.setString(GE_CopyDeck.Off);
                uii.parentObj.setCurrentFrame(1);

            }
            else
            {
                MGLocalStorage.setInt("useEveryplay", 1);
                _tsfxLabel.setString(GE_CopyDeck.On);
                uii.parentObj.setCurrentFrame(0);
            }
        }
        // Runs on every interaction phase, not only on release; the flag is true only when the
        // stored value is exactly 1.
        GE_Main.instance.useEveryplayOverride = MGLocalStorage.getInt("useEveryplay", 1) == 1;
    }

    public override void Update()
    {
        base.Update();
    }

}
