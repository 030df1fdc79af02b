/*
 * Builds the About screen when its arrangement is created: a version label near the top right, a
 * logo, a row of link buttons, a two-column credits list, a Batterie button and an Android robot
 * licence line. Vertical placement works top-down, with each element's y taken from the element
 * above it: that element's y, minus half heights, minus a gap. The credit rows share a running
 * yStack, which the caller lowers by the height each AddCredits call returns. Each button goes to
 * a handler that records an analytics link-out label and then opens a URL. Building the
 * arrangement also sets the view-credits achievement.
 */
using UnityEngine;

// This class creates the UI for the About screen.

public class UI_Screen_About : UI_Screen_Thumbdrift_Base
{
    /// <summary>
    /// When false, AddCredits passes an empty string in place of each role title, so only names
    /// show; the title fields are still created and positioned either way, so their heights still
    /// feed the row spacing.
    /// </summary>
    private bool _showRolesInCredits = false;
    public override void init()
    {
        base.init();
        // Set after base.init, so the base setup runs first and this screen's value is the one
        // that remains.
        straightUI = true;
    }

    protected override void createScreenArrangement()
    {

        // The base arrangement is built first; the end of this method adjusts _bg, which this
        // class never creates itself.
        base.createScreenArrangement();

        createBackBtn(false);

        // Version Number 
        string debugString = GE_GameSettings.isDebug ? " - DEBUG" : string.Empty;

        // With vnum "1.2" in a debug build the label reads "v1.2 - DEBUG"; otherwise it reads
        // "v1.2".
        MGTextField versionText = createText("v" + GE_Main.instance.vnum + debugString, new Color(0.8f, 0.8f, 0.8f, 0.4f));
        versionText.uText.fontSize = 24;
        versionText.uText.font = GE_Assets.instance.englishFont;
        versionText.rz = 0f;
        versionText.x = rightBorder - versionText.w2 * 0.8f;
        versionText.y = topBorder - versionText.h2 - 25f;
        // CALVAVEX Logo
        MGButton calvavexLogo = createButtonSprite("gCALVAVEXLogoTrans", handleSite);
        calvavexLogo.y = topBorder - calvavexLogo.h2 - 50f;
        calvavexLogo.y = topBorder - calvavexLogo.h2 - 25f;

        // Follow Us
        MGTextField followUsText = createText(GE_CopyDeck.FollowUs, MGTextField.hAlign.center, MGTextField.vAlign.center, new Color(0.5f, 0.5f, 0.5f, 0.5f), GE_Assets.instance.currentFont, 24);
        followUsText.rz = 0f;
        followUsText.y = calvavexLogo.y - calvavexLogo.h2 - followUsText.h2 - 40f;

        // YouTube
        MGButton ytBtn = createButtonSprite("gLogoYT", handleYT);
        ytBtn.x = -240f;
        // The four buttons sit at x -240, -80, 80 and 240, which are 160 apart and symmetric about
        // zero. Each y subtracts that button's own h2, so buttons of different heights line up
        // along an edge 30 units under the Follow Us text rather than on their centres.
        ytBtn.y = followUsText.y - followUsText.h2 - ytBtn.h2 - 30;

        // Facebook
        MGButton fbBtn = createButtonSprite("gLogoFB", handleFB);
        fbBtn.x = -80f;
        fbBtn.y = followUsText.y - followUsText.h2 - fbBtn.h2 - 30f;

        // Twitter
        MGButton twitterBtn = createButtonSprite("gLogoTwitter", handleTwitter);
        twitterBtn.x = 80f;
        twitterBtn.y = followUsText.y - followUsText.h2 - twitterBtn.h2 - 30f;

        // CALVAVEX Site
        MGButton calvavexSiteBtn = createButtonSprite("gLogoCALVAVEXSite", handleSite);
        calvavexSiteBtn.x = 240f;
        calvavexSiteBtn.y = followUsText.y - followUsText.h2 - calvavexSiteBtn.h2 - 30f;

        // Credits
        MGTextField creditsHeaderText = createText(GE_CopyDeck.Credits, MGTextField.hAlign.center, MGTextField.vAlign.center, new Color(0.5f, 0.5f, 0.5f, 0.5f), GE_Assets.instance.currentFont, 24);
        creditsHeaderText.rz = 0f;
        creditsHeaderText.y = (calvavexSiteBtn.y - calvavexSiteBtn.h2) -creditsHeaderText.h2 - 20f;
        
        // yStack starts at the bottom edge of the Credits header and is the top edge that each
        // AddCredits row lays out from; each call returns the height it used, and the caller
        // subtracts that height.
        float yStack = creditsHeaderText.y - creditsHeaderText.h2;

        yStack -= AddCredits("Avery Quill", "Lead Game Designer / Developer",
              "Jordan Pike", "Art Lead",
              yStack);

        yStack -= AddCredits("Casey Marsh", "Game Developer",
             "Riley Thorne", "Producer",
             yStack);

        yStack -= AddCredits("Morgan Vale","Biz",
            "Quinn Harrow","Biz",
            yStack);

        yStack -= AddCredits("Parker Sloane","UI/Design",
            "Rowan Ellery", "Concepting",
            yStack);

        yStack -= AddCredits("Sage Whitlock","Concepting",
            "Drew Calloway","Concepting",
            yStack);

        yStack -= AddCredits("Emery Frost","Testing",
            "Harper Linden","Testing",
            yStack);

        yStack -= AddCredits("Reese Dalton","Copy",
            "Skyler Brandt","Producer",
            yStack);

        yStack -= AddCredits("Taylor Ashby","Modelling",
            "Jamie Corwin","Game Developer",
            yStack);

        yStack -= AddCredits("Kendall Rhys","Game Developer",
            "Logan Pryor","Server Stuff",
            yStack);

        yStack -= AddCredits("Devon Hale","Server Probably?!?",
            "Finley Mercer","Concepting",
            yStack);

        yStack -= AddCredits("Cameron Voss","Concepting",
            "Peyton Graves","Videos and Stuff",
            yStack);


        // Batterie
        MGTextField batterieText = createText(GE_CopyDeck.BatterieText, MGTextField.hAlign.center, MGTextField.vAlign.center, new Color(0.5f, 0.5f, 0.5f, 0.5f), GE_Assets.instance.currentFont, 24);
        batterieText.rz = 0f;
        // Fixed at -600 instead of being taken from yStack, so the length of the credits list
        // moves neither this block nor anything placed beneath it.
        batterieText.y = -600;

        MGButton batterieBtn = createButtonSprite("gBatterie", handleBatterie);
        // Subtracts the text's full h rather than h2, which leaves extra space beyond the 10-unit
        // gap.
        batterieBtn.y = batterieText.y - batterieText.h - batterieBtn.h2 - 10f;

        // Android Robot License
        MGTextField androidLicenseText = createText(GE_CopyDeck.AndroidRobotLicense, MGTextField.hAlign.center, MGTextField.vAlign.center, new Color(0.5f, 0.5f, 0.5f, 0.5f), GE_Assets.instance.currentFont, 13);
        androidLicenseText.y = batterieBtn.y - batterieBtn.h - androidLicenseText.h2 - 10f;
        androidLicenseText.rz = 0f;
        ScaleTextFitObject(androidLicenseText, rightBorder, 70f);
        

        // Reached every time this arrangement is built, so the achievement is requested on each
        // visit to the screen, not just the first.
        MGGameServices.SetAchievement((string)Data.achievement.view_credits);

        // little move up to square things off a bit.
        _bg.ly = -83;
        // The background is moved down and stretched vertically to 1.7 times; both are fixed
        // numbers that do not follow yStack.
        _bg.sy = 1.7f;
        
    }

    /// <summary>
    /// Lays out one row of two credits: the first name is centred at half of leftBorder and the
    /// second at half of rightBorder, both 20 units below yStack, with each title 6 units under its
    /// name. The return value is the second column's name height plus its title height plus 5
    /// padding, because nameText and titleText are reassigned to the right-hand fields. Example: a
    /// name h of 50 and a title h of 20 return 75, so the next row starts 75 lower.
    /// </summary>
    private float AddCredits(string name, string title, string name2, string title2, float yStack)
    {
        MGTextField nameText = createText(name
            ,MGTextField.hAlign.center, MGTextField.vAlign.center
            , Color.white
            , GE_Assets.instance.englishFont, 42);

        nameText.x = leftBorder / 2;
        nameText.y = yStack - nameText.h2 - 20;
        nameText.rz = 0;

        MGTextField titleText = createText(!_showRolesInCredits?string.Empty:title
            , MGTextField.hAlign.center, MGTextField.vAlign.center
            , new Color(0.5f, 0.5f, 0.5f, 0.5f)
            , GE_Assets.instance.englishFont, 18);
        titleText.x = nameText.x;
        titleText.y = nameText.y - nameText.h2 - titleText.h2 - 6f;
        titleText.rz = 0;
        
        nameText = createText(name2, MGTextField.hAlign.center, MGTextField.vAlign.center, Color.white, GE_Assets.instance.englishFont, 42);
        nameText.x = rightBorder / 2;
        nameText.y = yStack - nameText.h2 - 20;
        nameText.rz = 0;

        titleText = createText(!_showRolesInCredits ? string.Empty : title2, MGTextField.hAlign.center, MGTextField.vAlign.center, new Color(0.5f, 0.5f, 0.5f, 0.5f), GE_Assets.instance.englishFont, 18);
        titleText.x = nameText.x;
        titleText.y = nameText.y - nameText.h2 - titleText.h2 - 6f;
        titleText.rz = 0;
        
       
        float padding = 5;
        return nameText.h + titleText.h + padding;

    }
    /// <summary>
    /// Button handles
    /// </summary>
    /// <param name="uii"></param>
    private void handleYT(MGUIInteraction uii){GE_Analytics.Linkout("youtube");Application.OpenURL("http://www.youtube.com/");}
    private void handleFB(MGUIInteraction uii){ GE_Analytics.Linkout("facebook");Application.OpenURL("http://www.facebook.com/"); }
    private void handleTwitter(MGUIInteraction uii){ GE_Analytics.Linkout("twitter");Application.OpenURL("http://twitter.com/"); }
    /// <summary>
    /// Shared by the logo and the site button, so both report the same link-out label and open the
    /// same page.
    /// </summary>
    private void handleSite(MGUIInteraction uii){ GE_Analytics.Linkout("calvavex site");Application.OpenURL("https://studio-policy.example/"); }
    private void handleBatterie(MGUIInteraction uii) { GE_Analytics.Linkout("batterie"); Application.OpenURL("http://music-partner.example/listen"); }
    /// <summary>
    /// Only defers to the base each frame; this screen adds no per-frame logic of its own.
    /// </summary>
    public override void Update()
    {
        base.Update();

      
    }
   
}
