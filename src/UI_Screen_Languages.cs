/*
 * Builds a language picker as two columns of toggle buttons, each tagged with its language. Touch
 * phases drive the buttons: a press enlarges the button, dragging off restores its scale, and
 * releasing saves the choice, reloads fonts, logs the change to analytics and opens the settings
 * screen.
 */
using UnityEngine;

class UI_Screen_Languages : UI_Screen_Thumbdrift_Base
{
    public UI_Screen_Languages()
    { }
    protected override void createScreenArrangement()
    {
        base.createScreenArrangement();

        createBackBtn(false);

        int nX, nY;
        int btnWidth, btnWidthHalf;
        int btnHeight;

        btnWidth = 300;
        // The two columns sit at -150 and +150 from the centre, so their centres are 300 apart.
        btnWidthHalf = btnWidth / 2;

        // A negative step makes each row lower than the last; for example, row 3 is at nY - 450.
        btnHeight = -150;

        nX = 0;
        // The first row starts a quarter of the screen height below the top border.
        nY = (int)topBorder - (int)(MGUIScreenBase.height * 0.25f);

        AddLanguage(DTranslation.eLanguage.en, new Vector3(nX - btnWidthHalf, nY + btnHeight * 0));
        AddLanguage(DTranslation.eLanguage.es, new Vector3(nX - btnWidthHalf, nY + btnHeight * 1));
        AddLanguage(DTranslation.eLanguage.zh_CN, new Vector3(nX - btnWidthHalf, nY + btnHeight * 2));
        AddLanguage(DTranslation.eLanguage.ja, new Vector3(nX - btnWidthHalf, nY + btnHeight * 3));
        AddLanguage(DTranslation.eLanguage.ko, new Vector3(nX - btnWidthHalf, nY + btnHeight * 4));
        AddLanguage(DTranslation.eLanguage.it, new Vector3(nX - btnWidthHalf, nY + btnHeight * 5));
        AddLanguage(DTranslation.eLanguage.fr, new Vector3(nX - btnWidthHalf, nY + btnHeight * 6));







        // The right column holds six languages against seven on the left, so its last row stays
        // empty.
        AddLanguage(DTranslation.eLanguage.de, new Vector3(nX + btnWidthHalf, nY + btnHeight * 0)); //Deutsch
        AddLanguage(DTranslation.eLanguage.ru, new Vector3(nX + btnWidthHalf, nY + btnHeight * 1)); //русский
        AddLanguage(DTranslation.eLanguage.pt_PT, new Vector3(nX + btnWidthHalf, nY + btnHeight * 2)); //português
        AddLanguage(DTranslation.eLanguage.zh_TW, new Vector3(nX + btnWidthHalf, nY + btnHeight * 3)); //繁體中文
        AddLanguage(DTranslation.eLanguage.ar, new Vector3(nX + btnWidthHalf, nY + btnHeight * 4)); //عربى
        AddLanguage(DTranslation.eLanguage.car, new Vector3(nX + btnWidthHalf, nY + btnHeight * 5)); //العربٌَة
    }

    void AddLanguage(DTranslation.eLanguage lang, Vector3 coordinates)
    {
        MGBaseObject mgo = createSprite("gToggleBtn");
        // The enum value is stored as an int so ChangeLanguage can read it back from uii.intVal.
        // The "all" phase lets the handler see the down, move and up events.
        setObjectInteraction(mgo, ChangeLanguage, MGUIInteraction.interactionPhase.all, 1.5f, null, (int)lang);

        mgo.x = coordinates.x;
        mgo.y = coordinates.y;
        // The base scale is saved before any press enlarges the button.
        mgo.baseScale = mgo.transform.localScale;

        // Each label uses the font for its own language, so every name can draw in its own script.
        MGTextField nTxt = createText(DisplayButtonLanguage(lang), MGTextField.hAlign.center, MGTextField.vAlign.center, Color.black, GE_Assets.instance.GetFont(lang), 50);
        nTxt.transform.position = mgo.transform.position + new Vector3(-18, 30, -50);
    }

    string DisplayButtonLanguage(DTranslation.eLanguage lang)
    {
        return Data.copy.setting_languagetranslated.GetCopy(lang);
    }

    void ChangeLanguage(MGUIInteraction uii)
    {
        if (uii.currentPhase == MGUIInteraction.interactionPhase.down)
        {
            StartCoroutine(ScaleBtn(uii.parentObj, 12f, 1.1f));
        }

        if (uii.currentPhase == MGUIInteraction.interactionPhase.moveOutside)
        {
            ScaleToBase(uii.parentObj);
        }

        if (uii.currentPhase == MGUIInteraction.interactionPhase.up)
        {
            // The language is saved before RefreshFonts runs, so the fonts are reloaded for the
            // new choice.
            DTranslation.eLanguage lang = (DTranslation.eLanguage)uii.intVal;
            GE_GameSettings.chosenLanguage = lang;
            GE_Assets.instance.RefreshFonts();
            GE_Analytics.ChangeLanguage(lang.ToString());

            MGMenuSystem.instance.openUIScreen<UI_Screen_Settings>("");
        }
    }

    public override void Update()
    {
        base.Update();
    }
}
