/*
 * Shows a Facebook logo, a status line and a Connect button, then runs a timed status sequence
 * that opens an external page and moves on to car selection. createScreenArrangement calls
 * PressButton directly, so the sequence starts as soon as the layout is built and the button is
 * hidden from the start. The car id comes from the screen's custom input and is passed on to the
 * car-select screen.
 */
using System.Collections;
using UnityEngine;

public class UI_Screen_FacebookUnlock : UI_Screen_Thumbdrift_Base {

    private MGTextField textField;
    private MGButton buttonObject;
    private string carToUnlock = string.Empty;
    /// <summary>
    /// About 59, 89, 152 on a 0-255 scale; it tints the logo material, the status text and the
    /// button material.
    /// </summary>
    public static Color facebookColor = new Color(0.23137255f,0.34901962f,0.59607846f);

    public override void init() {
        straightUI = true;
        base.init();
    }

    protected override void createScreenArrangement() {
        base.createScreenArrangement();
        createBackBtn(false);

        MGBaseObject fbLogo = createSprite("gLogoFB");
        fbLogo.GetComponent<MeshRenderer>().material.color = facebookColor;
        fbLogo.s = 2;
        fbLogo.y = fbLogo.h2;
        textField = createText("Connect to Facebook to get a free car", MGTextField.hAlign.center,
            MGTextField.vAlign.center, facebookColor, GE_Assets.instance.englishFont, 36, rightBorder * 1.25f);
        textField.y = fbLogo.y - fbLogo.h - fbLogo.h2/4;
        buttonObject = createLabeledButtonSprite("Connect","gBtnMedWhite",PressButton);
        buttonObject.y = textField.y - buttonObject.h - buttonObject.h2/4;
        buttonObject.GetComponent<MeshRenderer>().material.color = facebookColor;

        // Keeps the empty default id when no custom input was given.
        if (_customInputVal != string.Empty) {
            carToUnlock = _customInputVal;
        }
        PressButton();
        
    }

    /// <summary>
    /// The optional argument lets it run without an interaction; each call starts another copy of
    /// the coroutine.
    /// </summary>
    void PressButton(MGUIInteraction obj = null) {
        textField.uText.text = "Checking with Facebook...";
        StartCoroutine(MakeFollowCALVAVEX());
        buttonObject.visible = false;
    }

    /// <summary>
    /// Steps through the status text with one-second waits, opening the page after the first wait.
    /// After about 3.5 seconds it opens car select; nothing here waits on a reply from the page.
    /// </summary>
    IEnumerator MakeFollowCALVAVEX() {
        textField.uText.text = "Connecting with Facebook to authorise...";
        yield return new WaitForSeconds(1);
        Application.OpenURL("http://facebook.com/examplestudio");
        yield return new WaitForSeconds(1);
        textField.uText.text = "Authorising...";
        yield return new WaitForSeconds(1);
        textField.uText.text = "Car Unlocked!";
        yield return new WaitForSeconds(0.5f);
        MGMenuSystem.instance.openUIScreen<UI_Screen_CarSelect>(carToUnlock);
        yield return null;
    }


}
