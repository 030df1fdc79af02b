/*
 * Builds and runs the game's main menu. createScreenArrangement does all the setup in one pass. It
 * starts the menu music if the stored setting allows it and loads the player's car prefab, chosen
 * as random, selected or default. It shows a server bulletin when one exists and lays out one of
 * two button rows, chosen by a settings flag. The car is placed at a start position, and Update
 * then eases it toward its end position every frame. Button handlers react to press phases: a
 * press scales the button, leaving the button or releasing it restores the scale, and a release
 * acts, with the play button deciding which screen comes next from stored progress.
 */
using UnityEngine;
using System;


public class UI_Screen_MainMenu : UI_Screen_Thumbdrift_Base
{
	/// <summary>
	/// Camera object spawned from the shared car camera asset; its field of view is forced to 70
	/// after creation.
	/// </summary>
	MGBaseObject _carCam;
	/// <summary>
	/// Stays null when the car prefab fails to load and the screen redirects, which is why Update
	/// checks it before moving the car.
	/// </summary>
	GE_PlayerCar car;
	/// <summary>
	/// Local position the car starts at, off to the left; Update moves it toward carEndPos.
	/// </summary>
	Vector3 carStartPos = new Vector3(-135f, 805f, 234f);
	/// <summary>
	/// Default destination; replaced by the car's own carMainMenuPosition when that is not
	/// Vector3.zero.
	/// </summary>
	Vector3 carEndPos = new Vector3(28f, 805f, 234f);
	/// <summary>
	/// These four sprites are only created in the normal layout branch; their handlers scale them
	/// on press.
	/// </summary>
	MGBaseObject dailyTrophyBtn;
	MGBaseObject dailySettingsBtn;
	MGBaseObject dailyAboutBtn;
	MGBaseObject tutorialBtn;
	MGButton moreGamesSettings;
	/// <summary>
	/// Created in both layouts; handleStartBtn scales this icon rather than the play button base it
	/// sits on.
	/// </summary>
	MGBaseObject playIcon;
	
	public UI_Screen_MainMenu()
	{

	}

	public override void init()
	{
		base.init();
		this.triggerSoundOnOpen = false;
	}
	
	protected override void createScreenArrangement()
	{
		base.createScreenArrangement();
		resetAnimationData();
		
		GE_Main.instance.hasVisitedMainMenu = true;

		// musicOn defaults to 1, so music plays when the setting has never been stored; when it is
		// off, the volume is set to zero instead of choosing a track.
		if (MGLocalStorage.getInt ("musicOn", 1) > 0) {
			MGSoundManager.instance.setMusic ("td_menuloop", true);
			MGSoundManager.instance.ChangeMusicVolume (0.6f);
		} else {
			MGSoundManager.instance.ChangeMusicVolume (0f);
		}

		UI_Screen_Thumbdrift_Base.animatedUIEnabledOnNewObjects = true;

		this._bgExposureMax = 0.5f;

		// The car source is picked in order: "Random" with a valid random index, then any
		// non-empty selected ID mapped through carIDToIndDict to a prefab name, then the default
		// car asset.
		string carDataID = string.Empty;
		int r = GE_GameSettings.GetRandomCarID;
		Transform carTransform;
		if (GE_GameSettings.selectedCar == "Random" && r != -1) {
			carDataID = GE_Assets.instance.carPrefabNames [r];
			carTransform = Resources.Load<Transform> ("cars/" + carDataID);
		} else if (GE_GameSettings.selectedCar != string.Empty) {
			carDataID = GE_Assets.instance.carPrefabNames [GE_Assets.instance.carIDToIndDict[GE_GameSettings.selectedCar]];
			carTransform = Resources.Load<Transform> ("cars/" + carDataID);
		} else {
			carTransform = GE_Assets.instance.defaultCar;
		}
		// Resources.Load returns null when no asset exists at the path; the screen then opens car
		// select and returns before building the car or any buttons.
		if(carTransform == null){
			Debug.LogError("### selected car could not be found, returning to car selector");
			MGMenuSystem.instance.openUIScreen<UI_Screen_CarSelect>(string.Empty);
			return;
		}

		// The car is put on the "carUI" layer, loses its invisible collider, is flagged as a UI
		// car and is scaled up 45 times to suit the menu's coordinate space.
		car = createObj<GE_PlayerCar>(carTransform);
		car.w_model_fl_parent.transform.localEulerAngles = new Vector3(0f, -45f, 0f);
		
		MGTools.recursiveLayerChange(car.transform, "carUI");
		
		UnityEngine.Object.Destroy(car.gameObject.GetComponent<GE_InvisCollider>());
		
		car.isInUI = true;
		car.transform.localPosition = this.carStartPos;
		car.transform.localEulerAngles = new Vector3(314f, 335f, 19f);
		car.transform.localScale = Vector3.one * 45f;
		car.spinWheels = true;
		
		// Vector3.zero is treated as "no custom menu position", so a car can't request the exact
		// origin as its end point.
		if(car.carMainMenuPosition != Vector3.zero){
			this.carEndPos = car.carMainMenuPosition;
		}
		
		// The smoke is first parented to the rear-left wheel to take its local placement, then
		// moved to the wheel's parent; the parent setter keeps world pose, so the smoke stays put
		// but no longer follows the wheel's own rotation.
		if(car.showSmokeInMainMenu){
			MGBaseObject _drift = this.createObj(GE_Assets.instance.uiSmokeParticles);
			_drift.transform.parent = car.w_model_rl.transform;
			_drift.transform.localPosition = new Vector3(0f, -0.15f, -0.1f);
			_drift.transform.localEulerAngles = new Vector3(0f, 310f, 0f);
			_drift.transform.localScale = Vector3.one;
			_drift.transform.parent = _drift.transform.parent.parent;
		}
		
		// One car ID needs its front-left wheel's first child rotated to 180/90/0 to display
		// correctly.
		if(car.carDataID == "BulletproofR35"){
			car.w_model_fl.transform.GetChild(0).localRotation =
			Quaternion.Euler(new Vector3(180, 90, 0));
		}
		
		float _camTopPos = -1130;
		if(Screen.width > Screen.height){//desktop
			float vMod = (float)Screen.height / (float)Screen.width;
			_camTopPos = _camTopPos * vMod;
		}
		
		this._carCam = this.createObj(GE_Assets.instance.carCam);
		this._carCam.y = MGUIScreenBase.topBorder - 100;
		
		this._carCam.GetComponent<Camera>().fieldOfView = 70;
		
		// g scales the lower button row: 0.75 on phones in either orientation, 1 on portrait
		// tablets and 1.25 on landscape tablets. With borders -540 and 540 and g = 0.75, the first
		// button's x is -540*0.75 + 1080*0.2*0.75 = -405 + 162 = -243.
		float g = 1f;
		if(Screen.width > Screen.height){//desktop
			if(MGDeviceData.isTablet == false){
				g = 0.75f;
			}else{
				g = 1.25f;
			}
		}else{
			if(MGDeviceData.isTablet == false){
				g = 0.75f;
			}
		}
		
		MGBaseObject topTitleBanner;
		MGTextField bulletinTitleText;
		MGTextField bulletinBodyText;
		// The bulletin appears only when the server sends a non-empty title.
		if(MGServerData.instance.getString("bulletinTitle", string.Empty) != string.Empty){
			topTitleBanner = this.addHorizontalSlamItem("g256Square", new Vector3(0f, MGUIScreenBase.topBorder-200, -25), -1f, 1.0f, false);
			MGMeshUtil.setMeshColor(topTitleBanner, new Color(0f, 0f, 0f, 0.5f), false);
			// Stretches the 256-unit square sprite to twice the border-to-border width; with
			// rightBorder 540 that is 1080 / 256 * 2 = 8.4375.
			topTitleBanner.sx = (MGUIScreenBase.rightBorder*2) / 256f * 2;
			topTitleBanner.sy = 1.0f;
			topTitleBanner.z = -25f;
			
			// Animation is switched off so the bulletin text appears without the slam animation,
			// and it is switched back on right after.
			UI_Screen_Thumbdrift_Base.animatedUIEnabledOnNewObjects = false;
			
			bulletinTitleText = this.createText(MGServerData.instance.getString("bulletinTitle", string.Empty), MGTextField.hAlign.left, MGTextField.vAlign.center, GE_Assets.instance.color_UI_beige, null, 48);
			Debug.Log(new object[]{"-hslam.w2: " + -topTitleBanner.w2});
			bulletinTitleText.x = MGUIScreenBase.leftBorder + 25;
			bulletinTitleText.y = MGUIScreenBase.topBorder - 210;
			bulletinTitleText.z = -30f;
			
			bulletinBodyText = this.createText(MGServerData.instance.getString("bulletinBody", string.Empty), MGTextField.hAlign.left, MGTextField.vAlign.center, GE_Assets.instance.color_UI_beige, null, 36, MGUIScreenBase.rightBorder * 1.1f);
			bulletinBodyText.x = MGUIScreenBase.leftBorder + 30;
			// Places the body so its top sits 10 units below the bottom of the title: the title's
			// centre, minus both half heights, minus 10.
			bulletinBodyText.y = bulletinTitleText.y-bulletinTitleText.h2-bulletinBodyText.h2-10;
			bulletinBodyText.z = -35;
			
			UI_Screen_Thumbdrift_Base.animatedUIEnabledOnNewObjects = true;
			
			MGLocalStorage.setString("bulletinTitle", string.Empty);
			MGLocalStorage.setString("bulletinBody", string.Empty);
		}
		
		// The play button base is tilted 10 degrees and stretched three times wider; its presses
		// go to handleStartBtn.
		MGBaseObject logo = this.addHorizontalSlamItem("gBtnplayBase", new Vector3(0, -260, 0), -1f, 1.0f, false);
		logo.rz = MathLib.degreesToRadians(10);
		logo.sx *= 3;
		this.setObjectInteraction(logo, new Action<MGUIInteraction>(this.handleStartBtn), MGUIInteraction.interactionPhase.all, 1.33f);
		
		// Ends at y = -240 (-250 then +10); baseScale is recorded so ScaleToBase can restore the
		// icon after a press.
		this.playIcon = this.createSprite("gBtnPlayIcon");
		this.playIcon.y = -250;
		this.playIcon.y += 10;
		playIcon.baseScale = playIcon.transform.localScale;
		
		MGBaseObject titleText = this.createSprite("gMainLogo");
		titleText.y = 140f;
		titleText.s = 0.75f;
		// Offset scales with the sprite: 130 * 0.75 moves the logo 97.5 units left.
		titleText.x -= 130f*titleText.s;
		
        //temp faily brakes stuff
        float btnDist;
        MGButton failyButton;
        MGButton trophyButton2;
        MGButton settingsButton2;
        MGButton aboutButton2;

        //if faily breaks version, do special set up
        if (GE_GameSettings.showFailyBrakesButton == true)
        {
            // This layout places four buttons at 20%, 40%, 60% and 80% across, scaled by g, 170
            // units above the bottom; createButtonSprite wires them to their screens directly, so
            // no handler methods are involved.
            btnDist = 170f;

            trophyButton2 = this.createButtonSprite("gBtnTrophy", typeof(UI_Screen_GameSocial), string.Empty, -1, 2f);
            trophyButton2.s = g * 0.75f;
            trophyButton2.x = (MGUIScreenBase.leftBorder * g) + (((MGUIScreenBase.rightBorder - MGUIScreenBase.leftBorder) * 0.2f) * g);
            trophyButton2.y = MGUIScreenBase.bottomBorder + trophyButton2.h2 + btnDist;

            settingsButton2 = this.createButtonSprite("gBtnCog", typeof(UI_Screen_Settings), string.Empty, -1, 2f);
            settingsButton2.s = g * 0.75f;
            settingsButton2.x = (MGUIScreenBase.leftBorder * g) + (((MGUIScreenBase.rightBorder - MGUIScreenBase.leftBorder) * 0.4f) * g);
            // Every button in this row uses the trophy button's half height, so all four share one
            // row height.
            settingsButton2.y = MGUIScreenBase.bottomBorder + trophyButton2.h2 + btnDist;

            aboutButton2 = this.createButtonSprite("gBtnAbout", typeof(UI_Screen_About), string.Empty, -1, 2f);
            aboutButton2.s = g * 0.75f;
            aboutButton2.x = (MGUIScreenBase.leftBorder * g) + (((MGUIScreenBase.rightBorder - MGUIScreenBase.leftBorder) * 0.6f) * g);
            aboutButton2.y = MGUIScreenBase.bottomBorder + trophyButton2.h2 + btnDist;

            MGButton tutorialButton_faily = this.createButtonSprite("gBtnTrailer", new Action<MGUIInteraction>(handleTutorialClick), string.Empty, -1, 2f);
            tutorialButton_faily.s = g * 0.75f;
            tutorialButton_faily.x = (MGUIScreenBase.leftBorder * g) + (((MGUIScreenBase.rightBorder - MGUIScreenBase.leftBorder) * 0.8f) * g);
            tutorialButton_faily.y = MGUIScreenBase.bottomBorder + trophyButton2.h2 + btnDist;

            // The default font is set before creating buttons that may carry text.
            MGTextField.defaultFont = GE_Assets.instance.currentFont;
            failyButton = this.createButtonSprite("gSquareBtn", new Action<MGUIInteraction>(handleFailyBtnClick), string.Empty, -1, 1f);
            failyButton.y = MGUIScreenBase.bottomBorder + failyButton.h2;
            MGBaseObject failyButton_Icon = createSprite("gBtnFailybrakes", null, true, true, true);
            failyButton_Icon.transform.SetParent(failyButton.transform);
            failyButton_Icon.lx = 0f;
            failyButton_Icon.ly = 0f;
            failyButton.s = 0.7f;
            // Uses the half widths after the 0.7 scale, so the square button's right edge lines up
            // with the settings button's right edge.
            failyButton.x = settingsButton2.x + settingsButton2.w2 - failyButton.w2;

            MGButton viewMoreGamesBtn_faily = this.createLabeledButtonSprite(GE_CopyDeck.ViewMoreCALVAVEXGames, "gSquareBtn", new Action<MGUIInteraction>(handleMoreGames), string.Empty, -1, 1f);
            viewMoreGamesBtn_faily.label.s = 0.8f;
            viewMoreGamesBtn_faily.label.rz = 0f;
            viewMoreGamesBtn_faily.y = MGUIScreenBase.bottomBorder + viewMoreGamesBtn_faily.h2;
            // The label is fitted to the button before the button is scaled to 0.7, so label and
            // button shrink together.
            this.ScaleTextFitObject(viewMoreGamesBtn_faily.label, viewMoreGamesBtn_faily, 0.8f, 0.8f);
            viewMoreGamesBtn_faily.s = 0.7f;
            // Lines up the button's left edge with the about button's left edge.
            viewMoreGamesBtn_faily.x = aboutButton2.x - aboutButton2.w2 + viewMoreGamesBtn_faily.w2;
            MGTextField.defaultFont = GE_Assets.instance.currentFont;
            //end temp faily brakes stuff
        }
        else//if normal version, do this:
        {
            // This layout uses plain sprites with per-phase handlers; each baseScale is captured
            // after sizing, so ScaleToBase returns to the g-scaled size and not to the sprite's
            // natural size.
            float btnSpace = 150f;
            dailyTrophyBtn = this.createSprite("gBtnTrophy");
            dailyTrophyBtn.s = g * 0.75f;
            dailyTrophyBtn.x = (MGUIScreenBase.leftBorder * g) + (((MGUIScreenBase.rightBorder - MGUIScreenBase.leftBorder) * 0.2f) * g);
            dailyTrophyBtn.y = MGUIScreenBase.bottomBorder + dailyTrophyBtn.h2 + btnSpace;
            this.dailyTrophyBtn.baseScale = this.dailyTrophyBtn.transform.localScale;
            this.setObjectInteraction(dailyTrophyBtn, new Action<MGUIInteraction>(this.HandleTrophyBtn), MGUIInteraction.interactionPhase.all, 2);

            dailySettingsBtn = this.createSprite("gBtnCog");
            dailySettingsBtn.s = g * 0.75f;
            dailySettingsBtn.x = (MGUIScreenBase.leftBorder * g) + (((MGUIScreenBase.rightBorder - MGUIScreenBase.leftBorder) * 0.4f) * g);
            dailySettingsBtn.y = MGUIScreenBase.bottomBorder + dailyTrophyBtn.h2 + btnSpace;
            this.dailySettingsBtn.baseScale = this.dailySettingsBtn.transform.localScale;
            this.setObjectInteraction(dailySettingsBtn, new Action<MGUIInteraction>(this.HandleSettingsBtn), MGUIInteraction.interactionPhase.all, 2);

            dailyAboutBtn = this.createSprite("gBtnAbout");
            dailyAboutBtn.s = g * 0.75f;
            dailyAboutBtn.x = (MGUIScreenBase.leftBorder * g) + (((MGUIScreenBase.rightBorder - MGUIScreenBase.leftBorder) * 0.6f) * g);
            dailyAboutBtn.y = MGUIScreenBase.bottomBorder + dailyTrophyBtn.h2 + btnSpace;
            this.dailyAboutBtn.baseScale = this.dailyAboutBtn.transform.localScale;
            this.setObjectInteraction(dailyAboutBtn, new Action<MGUIInteraction>(this.HandleAboutBtn), MGUIInteraction.interactionPhase.all, 2);

            tutorialBtn = createSprite("gBtnTrailer");
            tutorialBtn.s = g * 0.75f;
            tutorialBtn.x = (MGUIScreenBase.leftBorder * g) + (((MGUIScreenBase.rightBorder - MGUIScreenBase.leftBorder) * 0.8f) * g);
            tutorialBtn.y = MGUIScreenBase.bottomBorder + dailyTrophyBtn.h2 + btnSpace;
            this.tutorialBtn.baseScale = this.tutorialBtn.transform.localScale;
            this.setObjectInteraction(tutorialBtn, new Action<MGUIInteraction>(this.HandleTutorialBtn), MGUIInteraction.interactionPhase.all, 2);

            MGTextField.defaultFont = GE_Assets.instance.currentFont;
            // Only phones shrink this button to 0.65; it sits 50 units above the bottom edge,
            // below the icon row.
            this.moreGamesSettings = this.createLabeledSprite("gRectangleBtn", GE_CopyDeck.ViewMoreCALVAVEXGames);
            if(MGDeviceData.isTablet == false){
                moreGamesSettings.s = 0.65f;
            }
			this.moreGamesSettings.label.rz = 0f;
            this.moreGamesSettings.label.s = 0.8f;
			this.moreGamesSettings.y = MGUIScreenBase.bottomBorder + this.moreGamesSettings.h2 + 50;
			this.setObjectInteraction(this.moreGamesSettings, new Action<MGUIInteraction>(this.handleMoreGames), MGUIInteraction.interactionPhase.all, 2);
			moreGamesSettings.baseScale = moreGamesSettings.transform.localScale;
			MGTextField.defaultFont = GE_Assets.instance.currentFont;
            //end if normal version
        }
	}
		
	/// <summary>
	/// Records the link-out and opens the stored Android store URL on any platform.
	/// </summary>
	private void handleFailyBtnClick(MGUIInteraction uii = null)
	{
		GE_Analytics.Linkout("faily brakes");
		Application.OpenURL(GE_GameSettings.failyBrakesURLAndroid);
	}

	private void handleBetaShow(MGUIInteraction uii = null)
	{
		MGTextField betaTextbody = this.createText("BETA BUILD", MGTextField.hAlign.center, MGTextField.vAlign.center, null, GE_Assets.instance.currentFont, 72);
		betaTextbody.transform.rotation = Quaternion.identity;
		betaTextbody.y = MGUIScreenBase.topBorder-betaTextbody.h2 - 10;
		
		MGTextField betaTextbody2 = this.createText("version: "+GE_Main.instance.vnum, MGTextField.hAlign.center, MGTextField.vAlign.center, null, GE_Assets.instance.currentFont, 42);
		betaTextbody2.transform.rotation = Quaternion.identity;
		betaTextbody2.s = 0.5f;
		betaTextbody2.y = MGUIScreenBase.topBorder - betaTextbody2.h2 - 5;
		betaTextbody2.x = MGUIScreenBase.rightBorder - betaTextbody2.w2 - 45;
		betaTextbody2.setColor(Color.black);
	}

	#region Thumbdrift button handlers
	/// <summary>
	/// Down starts the press scaling on the stored sprite, moving outside undoes it, and up
	/// restores the scale, plays the button sound and opens the matching screen; the three settings
	/// and about handlers follow the same pattern.
	/// </summary>
	void HandleTrophyBtn(MGUIInteraction uii)
	{
		if (uii.currentPhase == MGUIInteraction.interactionPhase.down)
		{
			StartCoroutine(ScaleBtn(this.dailyTrophyBtn, 1f, 1f));
		}
		if (uii.currentPhase == MGUIInteraction.interactionPhase.moveOutside)
		{
			ScaleToBase(uii.parentObj);
		}
		if (uii.currentPhase == MGUIInteraction.interactionPhase.up)
		{
			ScaleToBase(uii.parentObj);
			MGSoundManager.instance.playGenericUIBtnUp(1);
			MGMenuSystem.instance.openUIScreen(typeof(UI_Screen_GameSocial), string.Empty);

		}
	}

	void HandleSettingsBtn(MGUIInteraction uii)
	{
		if (uii.currentPhase == MGUIInteraction.interactionPhase.down)
		{
			StartCoroutine(ScaleBtn(this.dailySettingsBtn, 1f, 1f));
		}
		if (uii.currentPhase == MGUIInteraction.interactionPhase.moveOutside)
		{
			ScaleToBase(uii.parentObj);
		}
		if (uii.currentPhase == MGUIInteraction.interactionPhase.up)
		{
			ScaleToBase(uii.parentObj);
			MGSoundManager.instance.playGenericUIBtnUp(1);
			MGMenuSystem.instance.openUIScreen(typeof(UI_Screen_Settings), string.Empty);
		}
	}

	void HandleAboutBtn(MGUIInteraction uii)
	{
		if (uii.currentPhase == MGUIInteraction.interactionPhase.down)
		{
			StartCoroutine(ScaleBtn(this.dailyAboutBtn, 1f, 1f));
		}
		if (uii.currentPhase == MGUIInteraction.interactionPhase.moveOutside)
		{
			ScaleToBase(uii.parentObj);
		}
		if (uii.currentPhase == MGUIInteraction.interactionPhase.up)
		{
			ScaleToBase(uii.parentObj);
			MGSoundManager.instance.playGenericUIBtnUp(1);
			MGMenuSystem.instance.openUIScreen(typeof(UI_Screen_About), string.Empty);
		}
	}

    /// <summary>
    /// Unlike the other handlers, release logs a link-out and opens a web video link without
    /// playing the button sound.
    /// </summary>
    void HandleTutorialBtn(MGUIInteraction uii)
    {
        if (uii.currentPhase == MGUIInteraction.interactionPhase.down)
        {
            StartCoroutine(ScaleBtn(this.tutorialBtn, 1f, 1f));
        }
        if (uii.currentPhase == MGUIInteraction.interactionPhase.moveOutside)
        {
            ScaleToBase(uii.parentObj);
        }
        if (uii.currentPhase == MGUIInteraction.interactionPhase.up)
        {
            ScaleToBase(uii.parentObj);
            GE_Analytics.Linkout("tutorial video");
            Debug.Log(new object[] { "Open video link: " + "http://youtube.com" });

            Application.OpenURL("http://youtube.com");
        }
    }
    #endregion

    #region Thumbdrift UI Button handers
    /// <summary>
    /// Handler for the alternate layout's tutorial button; it acts on every call, with no phase
    /// check.
    /// </summary>
    void handleTutorialClick(MGUIInteraction uii = null)
    {
        GE_Analytics.Linkout("tutorial video");
        Debug.Log(new object[] { "Open video link: " + "http://smarturl.it/TDh2P" });
        Application.OpenURL("http://smarturl.it/TDh2P");
    }
    
    /// <summary>
    /// Release records the link-out and opens the store's developer page.
    /// </summary>
    void handleMoreGames(MGUIInteraction uii)
	{
		if (uii.currentPhase == MGUIInteraction.interactionPhase.down)
		{
			StartCoroutine(ScaleBtn(moreGamesSettings, 1, 1.1f));
		}
		
		if (uii.currentPhase == MGUIInteraction.interactionPhase.moveOutside)
		{
			ScaleToBase(uii.parentObj);
		}
		
		if (uii.currentPhase == MGUIInteraction.interactionPhase.up)
		{
			ScaleToBase(uii.parentObj);
			GE_Analytics.Linkout("more games");
            Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
        }
	}

    /// <summary>
    /// Press scales only the play icon, by a factor of 12; on release, screens are chosen in a
    /// fixed order, and each earlier case returns so exactly one screen opens.
    /// </summary>
    void handleStartBtn(MGUIInteraction uii)
	{
		if (uii.currentPhase == MGUIInteraction.interactionPhase.down)
		{
			StartCoroutine(ScaleBtn(playIcon, 12, 1.1f));
		}
		
		if (uii.currentPhase == MGUIInteraction.interactionPhase.moveOutside)
		{
			this.ScaleToBase(this.playIcon);
		}
		
		if (uii.currentPhase == MGUIInteraction.interactionPhase.up)
		{
			this.ScaleToBase(this.playIcon);
			DateTime currentDate = System.DateTime.Now;

			// A player who has never unlocked a first car goes to the loading car select with
			// "firstTime" before anything else is checked.
			if (MGLocalStorage.getInt("didUnlockFirstCar", 0) == 0)
			{
				MGMenuSystem.instance.openUIScreen<UI_Screen_LoadingCarSelect>("firstTime");
				return;
			}

			// Until the tutorial has been played, it starts the tutorial track when a car is
			// selected and otherwise sends the player to choose one.
			if(GE_GameSettings.hasPlayedTutorial == false)
			{
				if(GE_GameSettings.selectedCar != string.Empty)
				{
					GE_Main.instance.startLevel(Data.Tracks.tutorial);
                    return;
				}
				else
				{
					MGMenuSystem.instance.openUIScreen<UI_Screen_LoadingCarSelect>(string.Empty);
                    return;
				}
			}

			// When the date test passes and the holiday car is not owned, it is unlocked and
			// selected, and the loading screen gets its ID, so it can't be granted twice.
			if (((currentDate.Month > 11 && currentDate.Day >= 29) || (currentDate.Month == 12 || (currentDate.Month == 1 && currentDate.Day <= 3))) &&
			    GE_GameSettings.isCarOwned("Santa") == false)
			{
				GE_GameSettings.unlockCar("Santa");
				GE_GameSettings.selectedCar = "Santa";
				MGMenuSystem.instance.openUIScreen<UI_Screen_LoadingCarSelect>("Santa");
				return;
			}
		
			// The fallback once every check above has passed: normal play starts from level
			// select.
			MGMenuSystem.instance.openUIScreen<UI_Screen_LevelSelect>(string.Empty);
		}
	}
	#endregion
	
	public override void Update ()
	{
		base.Update ();
		
		// Escape, which Unity also reports for the Android back button, quits the app straight
		// from this screen.
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.Quit();
		}
		
		if(this.car != null){
			// Moves 8 * deltaTime of the remaining distance each frame (about 13% at 60 fps), so
			// the car eases in and slows as it arrives; Vector3.Slerp blends direction and length,
			// so the path is a slight arc.
			this.car.transform.localPosition = Vector3.Slerp(this.car.transform.localPosition, this.carEndPos, Time.deltaTime*8);
			car.MenuSpinWheels();
		}
	}

	void UnlockFreeYoutuberCars()
	{
		if(MGLocalStorage.getInt("didGiveYTBonus", 0) == 0){
			Debug.Log(new object[]{"YOUTUBER car unlock begin"});
			MGLocalStorage.setInt("didGiveYTBonus", 1);
			
			GE_GameSettings.addCoins(5000);
            
			foreach(DataTypes.Cars vo in Data.Cars){
				if(vo.unlocksYouTuber){
					Debug.Log(new object[]{"YOUTUBER unlockCar: "+vo.id});
					GE_GameSettings.unlockCar(vo.DataID);
					if(string.IsNullOrEmpty(vo.specialUnlockID) == false){
						MGLocalStorage.setInt(vo.specialUnlockID, 1);
					}
				}
			}
		}else{
			Debug.Log(new object[]{"YOUTUBER car unlock already done"});
			foreach(DataTypes.Cars vo in Data.Cars){
				if(vo.unlocksYouTuber){
					Debug.Log(new object[]{"\t" + vo.DataID + " unlocked? " + GE_GameSettings.isCarOwned(vo.DataID)});
					if(GE_GameSettings.isCarOwned(vo.DataID) == false){
						Debug.Log(new object[]{"YOUTUBER unlockCar: "+vo.id});
						GE_GameSettings.unlockCar(vo.DataID);
					}
				}
			}
		}
	}
}
