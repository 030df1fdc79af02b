/*
 * Drives the in-race heads-up display: distance, coin and combo readouts, speed, a pre-race
 * mission preview, a car quote, timed banners for distance bonuses and passed missions, tutorial
 * prompts and a replay-recording button. The screen opens with either the mission preview or a
 * quote; an unhandled touch clears the preview, and the main HUD is built once nothing else holds
 * the top of the screen. Update runs each frame and refreshes readouts from GE_GameEngine, counts
 * down and shrinks banners, animates the tutorial finger and flashes the new-record tag. Other
 * code pushes events in through the public show and set methods.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class UI_Screen_Gameplay : UI_Screen_Thumbdrift_Base {

	/// <summary>
	/// Set in init so other code can reach the live screen through the static instance property.
	/// </summary>
	private static UI_Screen_Gameplay _instance;
	/// <summary>
	/// Guards generateMainHUD so the HUD is built once. generateMissionOverlay clears it again so
	/// the HUD can be built after the preview goes.
	/// </summary>
	private bool _mainHUDActive;
	
	//user input
	public float steerVal;
	public bool brakeActive;
	public bool accelActive;
	public bool leftActive;
	public bool rightActive;
	public bool boostActive;
	
	MGTextField _coins;
	MGTextField _distance;
	
	MGTextField _newRecord;
	bool _displayedNewRecord;
	
	float _newRecordTimer;
	
	MGTextField _mphDisplay;
	
	/// <summary>
	/// Position of the tutorial thumb, eased in Update; setThumbPosition overwrites it.
	/// </summary>
	Vector3 _thumbPosition = new Vector3(200,0,0);
	
	
	//tutorial elements
	MGTextField _tutorialMainHeading, _tutorialSubHeading, _tutorialDragHint;
	MGBaseObject _tutorialContainer;
	
	Transform _tutorialThumb, _tutorialNib;
	
	/// <summary>
	/// Objects making up the passed-mission banner; Update destroys them all once any one has
	/// shrunk below 0.1.
	/// </summary>
	List<MGBaseObject> _missionPassedItems = new List<MGBaseObject>();
	List<MGBaseObject> _distanceBonusItems = new List<MGBaseObject>();
	
	MGTextField _comboDisplay;
	/// <summary>
	/// Last combo value written to _comboDisplay, so the text is only rewritten when the value
	/// changes.
	/// </summary>
	int _displayedComboVal;
	
	/// <summary>
	/// _steerTP is the smoothed steering value for the tutorial nib; _swipeSin is the phase of the
	/// thumb's sideways swing.
	/// </summary>
	float _steerTP, _swipeSin;
	
	/// <summary>
	/// Seconds left before each banner starts shrinking; both are set to 3 when their banner is
	/// shown.
	/// </summary>
	float _missionPassNotificationTimer = 0;
	float _distanceBonusNotificationTimer = 0;
	
	/// <summary>
	/// Objects of the pre-race mission preview. While this list is non-empty Update does not build
	/// the main HUD.
	/// </summary>
	List<MGBaseObject> _missionPreviewItems = new List<MGBaseObject>();
	
	MGTextField _carQuote;
	MGTextField _carQuoteSource;
	
	float _quoteTimer = 0f;
	
	public UI_Screen_Gameplay ()
	{
	}
	
	/// <summary>
	/// _instance is assigned before base.init, so the static accessor is already set while the base
	/// class initialises. Back-key handling is enabled here, which handleBack relies on when called
	/// without an interaction.
	/// </summary>
	public override void init ()
	{
		_instance = this;
		base.init ();
		validInScreenNavTrail = false;
		_triggerMenuMusic = false;
		_handleBackButton = true;
	}
	
	public static UI_Screen_Gameplay instance {
		get {return _instance;}
	}
	
    public MGBaseObject restoreFocusCountInTimer;


    MGBaseObject btnShareVid;

    private MGBaseObject _ammoParticleCache;
    private float _particleCacheTimer;

    public MGTextField _offlineModeText;

    public MGButton pauseGraphic;
    public MGButton btnHome;

    /// <summary>
    /// _useBG must be set before base.createScreenArrangement, which builds the screen from it. The
    /// HUD starts inactive; any leftover banners are destroyed, then the mission preview is built
    /// only when missions are on, one is available and this is not the tutorial.
    /// </summary>
    protected override void createScreenArrangement () {
		_useBG				= false;
		
		base.createScreenArrangement ();
		 
		_mainHUDActive		= false;
        
        _ammoParticleCache = createSprite("gAmmoImpact");
        // The sprite is kept with alpha 0.001, so it exists in the scene but is practically
        // invisible; Update destroys it once _particleCacheTimer passes 3.
        MGMeshUtil.setMeshColor(_ammoParticleCache, new Color(1, 1, 1, 0.001f));
        resetAnimationData();

        foreach (var item in _distanceBonusItems)
        {
            if (item != null)
            {
                item.destruct();
            }
        }
        _distanceBonusItems.Clear();

        foreach (var item in _missionPassedItems)
        {
            if (item != null)
            {
                item.destruct();
            }
        }
        _missionPassedItems.Clear();

        if (GE_GameEngine.instance.doMissions && GE_GameSettings.missionAvailable && !GE_GameEngine.instance.isTutorial)
        {
            generateMissionOverlay();
        }

        generateReplayKit();

        foreach (var item in _missionPassedItems)
        {
            if (item != null)
            {
                item.destruct();
            }
        }
        _missionPassedItems.Clear();
    }
	
	/// <summary>
	/// On release, closes the screen and deactivates its game object.
	/// </summary>
	void handleTrailerTest (MGUIInteraction uii) {
		if (uii.currentPhase == MGUIInteraction.interactionPhase.up) {
			closeScreen ();
			gameObject.SetActive (false);
		}
	}
	
	/// <summary>
	/// On release, flips the active car's invincibility and shows the pressed object's mesh only
	/// while invincibility is on.
	/// </summary>
	void handleInvincibleToggle (MGUIInteraction uii) {
		if (uii.currentPhase == MGUIInteraction.interactionPhase.up) {
			GE_GameEngine.instance.activeCar.invincible = !GE_GameEngine.instance.activeCar.invincible;
			uii.parentObj.GetComponent<MeshRenderer>().enabled = GE_GameEngine.instance.activeCar.invincible;
		}
	}
	
	/// <summary>
	/// On release, steps GE_GameEngine.cameraMode to the next value.
	/// </summary>
	void handleTrailerCam (MGUIInteraction uii) {
		if (uii.currentPhase == MGUIInteraction.interactionPhase.up) {
			GE_GameEngine.instance.cameraMode++;
		}
	}

    /// <summary>
    /// Replaces any current quote with a random one, and only when the language is English. The
    /// source line is placed just under the quote, spaced by both half-heights plus 30. Update
    /// removes both after 5 seconds, or sooner once the car is gone or has passed z 0, and then
    /// builds the HUD.
    /// </summary>
    public void showCarQuote() {
		_quoteTimer = 0f;
		
		if (_carQuote != null) {
			_carQuote.destruct();
		}
		
		if (_carQuoteSource != null) {
			_carQuoteSource.destruct();
		}

        if (DTranslation.language == DTranslation.eLanguage.en)
        {
            DataTypes.Quote cq = GE_CopyDeck.randomCarQuote;
            
            if (cq != null) {
                _carQuote = createText("\"" + cq.quote + "\"", MGTextField.hAlign.center, MGTextField.vAlign.center, Color.white, null, 44, rightBorder*1.45f);
                // An empty author gives an empty source line instead of a bare dash.
                _carQuoteSource = createText((cq.who.Length > 0)? " - "+cq.who : string.Empty, MGTextField.hAlign.center, MGTextField.vAlign.center, Color.white, null, 56, rightBorder*1.5f);
            
                _carQuote.y = topBorder*0.75f;
                _carQuoteSource.y = _carQuote.y-_carQuote.h2-_carQuoteSource.h2-30;
            }
        }
        else
        {
            Debug.LogWarning("Language not set to en. Quote not parsed.");
        }
	}
    
	/// <summary>
	/// Builds the distance, coin and combo readouts and the offline notice. Positions chain
	/// downward from the top: distance, then the coin row under it, then the combo under the coins.
	/// </summary>
	void generateMainHUD () {
		if (_mainHUDActive) {return;}
		_mainHUDActive = true;
        
        createBackBtn(false);
        
		// Update overwrites this text each frame. The distance shown is the player distance
		// divided by 10 and rounded, e.g. 12346 shows as 1235.
		_distance = createText("0"+Mathf.Round(GE_GameEngine.instance.getPlayerDist()/10f).ToString(), MGTextField.hAlign.right, MGTextField.vAlign.center, Color.white, GE_Assets.instance.englishFont, 80);
		_distance.x = rightBorder-32;
		_distance.y = topBorder-_distance.h2-30;
		
		// On a fixed track the distance is hidden and moved 108 up. Because the coin row is placed
		// from _distance.y, it moves up by the same amount.
		if (GE_GameEngine.instance.currentLevel.fixedTrack) {
			_distance.visible = false;
			_distance.y += 108;
		} else {
			Shadow distanceShadow = _distance.gameObject.AddComponent<Shadow>();
			distanceShadow.effectColor = new Color(0,0,0,0.5f);
			distanceShadow.effectDistance = new Vector2(2.5f, -4);
		}
		
		MGBaseObject coinIcon = createSprite("gCoinIcon");
		coinIcon.s = 0.66f;
		coinIcon.x = rightBorder-coinIcon.w2-29;
		coinIcon.y = _distance.y-_distance.h2-coinIcon.h2-25;
		
		_coins  = createText("0", MGTextField.hAlign.right, MGTextField.vAlign.center, Color.white, GE_Assets.instance.englishFont, 42);
		_coins.x = coinIcon.x-coinIcon.w2-14;
		_coins.y = _distance.y-_distance.h2-coinIcon.h2-25;
		
		Shadow coinShadow = _coins.gameObject.AddComponent<Shadow>();
		coinShadow.effectColor = new Color(0,0,0,0.5f);
		coinShadow.effectDistance = new Vector2(2.5f, -4);
		
		// Starts far to the right of the screen with a placeholder string; showCoinCombo sets the
		// real value and position.
		_comboDisplay = createText("+123456789", MGTextField.hAlign.right, MGTextField.vAlign.center, GE_Assets.instance.color_UI_gold, GE_Assets.instance.comboFont, 64);
		_comboDisplay.x = rightBorder+1000;
		_comboDisplay.y = _coins.y-_coins.h2-_comboDisplay.h2;
		
		_displayedNewRecord = false;


        _offlineModeText = createText(GE_CopyDeck.OfflineMode, MGTextField.hAlign.center, MGTextField.vAlign.center, null, GE_Assets.instance.currentFont, 28);
        _offlineModeText.transform.rotation = Quaternion.identity;
        _offlineModeText.y = topBorder - _offlineModeText.h2 - 10;

        // When coins cannot be earned the offline notice is shown and hidden after 5 seconds;
        // otherwise it starts hidden.
        if (!GE_GameSettings.canGetCoins)
        {
            

            StartCoroutine(HideOfflineMode());
        }
        else
        {
            _offlineModeText.visible = false;
        }
        _backBtn.gameObject.SetActive(true);
    }

    /// <summary>
    /// Only acts if the offline text exists, which is after generateMainHUD; each call starts its
    /// own 5-second hide.
    /// </summary>
    public void showOfflineModeText(string text)
    {
        if (_offlineModeText != null && _offlineModeText.uText != null)
        {
            _offlineModeText.uText.text = text;
            _offlineModeText.visible = true;
            StartCoroutine(HideOfflineMode());
        }

    }

    IEnumerator HideOfflineMode()
    {
        yield return new WaitForSeconds(5);
        _offlineModeText.visible = false;
        yield return null;
    }

    /// <summary>
    /// Adds the record button only when replay recording is supported and the level is not the
    /// tutorial. Its icon shows whether recording is running, and it sits in the bottom-right
    /// corner inset by a quarter of its own half-size.
    /// </summary>
    void generateReplayKit()
    {
        
        if (MGReplaySystem.isAvailable && GE_Main.instance.currentLevel != Data.Tracks.tutorial)
        {
            btnShareVid = createButtonSprite(MGReplaySystem.IsRecording() ? "gIconReplaykitOn" : "gIconReplaykit", new System.Action<MGUIInteraction>(this.handleStartReplayRecord));
            btnShareVid.s = MGDeviceData.isTablet ? 1F : 0.75F;
            btnShareVid.x = rightBorder - btnShareVid.w2 * 1.25F;
            btnShareVid.y = bottomBorder + btnShareVid.h2 * 1.25F;
        }
    }
    
	/// <summary>
	/// Rebuilds the mission preview from scratch. It destroys the old items first, so a rebuild
	/// after a skip leaves no duplicates. Every item goes into _missionPreviewItems, which is what
	/// keeps the main HUD from being built until the preview is cleared.
	/// </summary>
	void generateMissionOverlay () {
		_hSlamIntroStack 	= -1;
		_mainHUDActive = false;
		
		foreach (MGBaseObject item in _missionPreviewItems) {
			item.destruct();
		}
		_missionPreviewItems.Clear();
		
		MGBaseObject bg = addHorizontalSlamItem ("g256Square", new Vector3(0,topBorder,25));
		MGMeshUtil.setMeshColor (bg, new Color(0,0,0,0.5f));
		// Horizontal scale is twice the screen width over 256, e.g. rightBorder 640 gives
		// 640*2/256*2 = 10.
		bg.sx = rightBorder*2/256*2;
		bg.sy = 2;
		bg.lx = -65;
		bg.ly = 735;
		_missionPreviewItems.Add(bg);
		
		MGBaseObject bg2 = addHorizontalSlamItem ("g256Square", new Vector3(0,topBorder+80,25));
		MGMeshUtil.setMeshColor (bg2, new Color(0,0,0,0.35f));
		bg2.sx = rightBorder*2/256*2;
		bg2.sy = 1;
		bg2.lx = -65;
		bg2.ly = 815;
		_missionPreviewItems.Add(bg2);
		
		MGTextField missionID = createText (GE_CopyDeck.Mission+" "+GE_GameSettings.getMissionNum (), MGTextField.hAlign.center, MGTextField.vAlign.center, GE_Assets.instance.color_UI_gold, null, 32);
		missionID.x = leftBorder+missionID.w2+20;
		missionID.y = topBorder-missionID.h2-25;
		_missionPreviewItems.Add(missionID);

        MGTextField missionText = createText(GE_GameSettings.getCurrentMission().getDescription(), MGTextField.hAlign.left, MGTextField.vAlign.center, null, null, 36, rightBorder*1.45f);
		// Placed 20 units in from the left edge by moving back along slantForward from the centre.
		missionText.transform.position = new Vector3(0,topBorder-110,25)-slantForward*(rightBorder-20);
		_missionPreviewItems.Add(missionText);
		
		MGTextField rewardText = createText(GE_CopyDeck.Reward, MGTextField.hAlign.center, MGTextField.vAlign.center, GE_Assets.instance.color_UI_gold, null, 24);
		rewardText.x = rightBorder/2;
		rewardText.y = topBorder-rewardText.h2-30;
		_missionPreviewItems.Add(rewardText);
		
		MGTextField rewardNum = createText(GE_GameSettings.getCurrentMission().getReward().ToString(), MGTextField.hAlign.center, MGTextField.vAlign.center, null, GE_Assets.instance.englishFont, 64);
		rewardNum.x = rewardText.x;
		rewardNum.y = rewardText.y-rewardText.h2-rewardNum.h2+8;
		_missionPreviewItems.Add(rewardNum);

        MGBaseObject coinPic = createSprite("gCoinIcon");
        coinPic.s = 0.5f;
        coinPic.transform.position = rewardNum.transform.position - slantForward * (rewardNum.w2 + coinPic.w2 + 10);
        _missionPreviewItems.Add(coinPic);

        Debug.Log("GE_GameSettings.currentMissionAttempts: " + GE_GameSettings.currentMissionAttempts + " GE_GameSettings.numCoins: " + GE_GameSettings.numCoins + " GE_GameSettings.missionSkipCost: " + GE_GameSettings.missionSkipCost);
        // The skip offer appears only after more than 5 builds of this overlay and when the player
        // holds enough coins to pay for it.
        if (GE_GameSettings.currentMissionAttempts > 5 && GE_GameSettings.numCoins >= GE_GameSettings.missionSkipCost)
        {
            MGButton l = createLabeledButtonSprite("  " + GE_CopyDeck.SkipMission+": "+GE_GameSettings.missionSkipCost, "gBtnMedBlack", new System.Action<MGUIInteraction>(this.handleSkip));
            MGMeshUtil.setMeshColor(l, new Color(0, 0, 0, 0));
            this.changeTargetFadeColorOnObj(l.label, GE_Assets.instance.color_UI_gold);
            l.label.lz -= 25;
            // s is the screen's width-to-height ratio divided by 16/9 (1.7777778). At 16:9,
            // topBorder/rightBorder is 0.5625, so s is 1 and the button has no extra drop. At 4:3
            // the ratio is 0.75, s is about 1.333, and 75*(s-1) raises the button about 25 units.
            float s = 1.7777778F / (MGUIScreenBase.topBorder / MGUIScreenBase.rightBorder);
            l.y = MGUIScreenBase.topBorder - l.h2 - 95 + 75 * (s - 1F);
            l.label.s *= 0.8F;
            l.label.transform.position += slantForward * 10;
            _missionPreviewItems.Add(l);
            MGBaseObject miniC = createSprite("gCoinIcon", null, true);
            miniC.s = 0.4f;
            _missionPreviewItems.Add(miniC);
            l.s = 0.66F;
            l.x = MGUIScreenBase.rightBorder - l.w2;
            // The small coin is placed against the button's left end, measured from the button's
            // half-width less the preview coin's half-width plus 5.
            miniC.transform.position = l.transform.position - (slantForward * ((l.w2 - (coinPic.w2 + 5))));
            miniC.z -= 50;
        }

        // Counts every build of the overlay, including rebuilds after a skip, and feeds the
        // more-than-5 test above.
        GE_GameSettings.currentMissionAttempts++;

    }

    /// <summary>
    /// Runs only for a real button interaction. It pays the skip cost, logs it, and advances the
    /// mission before the overlay is rebuilt or removed. The replay button is generated again
    /// afterwards.
    /// </summary>
    void handleSkip(MGUIInteraction uii = null) 
    {
        if (uii != null)
        {
            GE_GameSettings.spendCoins(GE_GameSettings.missionSkipCost);
            GE_Analytics.SpendCoins(GE_GameSettings.missionSkipCost, "Skip Mission");
            GE_GameSettings.skipMission();
            // The overlay is rebuilt only if another mission is available. Without one, the old
            // preview is taken away, and Update builds the main HUD in its place.
            if (GE_GameSettings.missionAvailable)
            {
                generateMissionOverlay();
            }
            else
            {
                foreach (MGBaseObject item in _missionPreviewItems)
                {
                    item.destruct();
                }
                _missionPreviewItems.Clear();
            }

            generateReplayKit();

        }
    }

	/// <summary>
	/// Creates the speed text on first call and only rewrites it later. The speed is rounded to a
	/// whole number, e.g. 57.6 shows as 58.
	/// </summary>
	public void setSpeedDisplay (float inMPH) {
		if (_mphDisplay == null) {
			_mphDisplay = createText(string.Empty+Mathf.Round(inMPH).ToString(), MGTextField.hAlign.center, MGTextField.vAlign.center, Color.white, GE_Assets.instance.englishFont, 32);	
			_mphDisplay.y = topBorder-_mphDisplay.h2-10;
		} else {
			_mphDisplay.setString (string.Empty+Mathf.Round(inMPH).ToString());
		}
	}
    
	
	/// <summary>
	/// Only touches the base screen did not consume count as gameplay touches. The first one clears
	/// the mission preview and builds the HUD, and every one reports a first touch and can
	/// interrupt the ragdoll camera. When replay is available each also starts
	/// CheckRecordingUnderway, which hides the record button about 5 seconds later.
	/// </summary>
	public override bool handleDown (int tID, Vector3 tPosition) {
		bool handled = base.handleDown(tID, tPosition);

        if (!handled)
        {
            if (_missionPreviewItems.Count > 0)
            {
                foreach (MGBaseObject item in _missionPreviewItems)
                {
                    item.destruct();
                }
                _missionPreviewItems.Clear();

                generateMainHUD();
            }
               
            GE_GameEngine.instance.setFirstTouch();

            if (GE_GameEngine.instance.followRagdollOnDeath)
            {
                if (GE_GameEngine.instance.ragdoll != null || GE_GameEngine.instance.altRagdollCamFocus != null)
                {
                    GE_GameEngine.instance.InterruptRagdollCam();
                }
            }

            if (MGReplaySystem.isAvailable)
            {
                StartCoroutine(CheckRecordingUnderway(btnShareVid));
            }
        }
		
		return handled;
	}
	
    protected override void handleBack(MGUIInteraction uii = null)
    {
        // The on-screen button pauses on its release; the back key (no interaction) while
        // _handleBackButton is set.
        if (uii != null ? uii.currentPhase == MGUIInteraction.interactionPhase.up : _handleBackButton)
        {
            // In the tutorial, back leaves straight to the menu; elsewhere it pauses the game.
            if (GE_Main.instance.currentLevel == Data.Tracks.tutorial)
            {
                GE_GameEngine.instance.ExitToMenu(null);
            }
            else
            {
                GE_GameEngine.instance.pauseGame(null);
                GE_Analytics.QuitTutorial(GE_GameEngine.instance.totalLevelSeconds);
            }
        }

    }
	
	/// <summary>
	/// Replaces any shown distance-bonus banner with a new one: a dark strip, a coin icon, the
	/// "+bonus" number and a label laid out left to right along slantForward. Update keeps it for 3
	/// seconds, then shrinks and removes it.
	/// </summary>
	public void showDistanceBonus (int dist, int numCoinBonus) {
		
		foreach (MGBaseObject item in _distanceBonusItems) {
			item.destruct();
		}
		
		_distanceBonusItems.Clear();
		
		MGBaseObject bg = addHorizontalSlamItem ("g256Square", new Vector3(0,topBorder-75,-100), 0);
		MGMeshUtil.setMeshColor (bg, new Color(0,0,0,0.35f));
		bg.sx = rightBorder*2/256*2;
		bg.sy = 1.3f;
		_distanceBonusItems.Add(bg);
		
		MGBaseObject coinPic = createSprite("gCoinIcon");
		coinPic.s = 0.5f;
		coinPic.x = leftBorder+coinPic.w2+30;
		coinPic.y = topBorder-coinPic.h2-100-100;
		// The icon is pushed 25 further along z than the texts, which are each moved 150.
		coinPic.z -= 100+50;
		coinPic.z -= 25;
		_distanceBonusItems.Add(coinPic);
		
		MGTextField rewardNum = createText("+"+numCoinBonus, MGTextField.hAlign.center, MGTextField.vAlign.center, null, GE_Assets.instance.englishFont, 64);
		rewardNum.transform.position = coinPic.transform.position+(slantForward*(coinPic.w2+rewardNum.w2+10));
		rewardNum.z -= 100+50;
		_distanceBonusItems.Add(rewardNum);
	
		MGTextField missionText = createText(GE_CopyDeck.DistanceBonus, MGTextField.hAlign.center, MGTextField.vAlign.center, null, null, 36);
		missionText.transform.position = rewardNum.transform.position+(slantForward*(rewardNum.w2+missionText.w2+25));
		missionText.y += missionText.h2-20;
		missionText.z -= 100+50;
		_distanceBonusItems.Add(missionText);
		
		_distanceBonusNotificationTimer = 3;
	}
	
	/// <summary>
	/// Same layout as the distance banner but 100 units higher. It holds the mission reward, the
	/// mission number, and a gold "Complete!" line stacked beside the number.
	/// </summary>
	public void showMissionPassed (GE_MissionItem missionItem) {
		
		foreach (MGBaseObject item in _missionPassedItems) {
			item.destruct();
		}
		
		_missionPassedItems.Clear();
		
		MGBaseObject bg = addHorizontalSlamItem ("g256Square", new Vector3(0,topBorder+25,-100), 0);
		MGMeshUtil.setMeshColor (bg, new Color(0,0,0,0.35f));
		bg.sx = rightBorder*2/256*2;
		bg.sy = 1.3f;
		_missionPassedItems.Add(bg);
		
		MGBaseObject coinPic = createSprite("gCoinIcon");
		coinPic.s = 0.5f;
		coinPic.x = leftBorder+coinPic.w2+30;
		coinPic.y = topBorder-coinPic.h2-100;
		coinPic.z -= 100+50;
		coinPic.z -= 25;
		_missionPassedItems.Add(coinPic);
		
		MGTextField rewardNum = createText("+"+missionItem.getReward(), MGTextField.hAlign.center, MGTextField.vAlign.center, null, GE_Assets.instance.englishFont, 64);
		rewardNum.transform.position = coinPic.transform.position+(slantForward*(coinPic.w2+rewardNum.w2+10));
		rewardNum.z -= 100+50;
		_missionPassedItems.Add(rewardNum);
	
		MGTextField missionText = createText(GE_CopyDeck.Mission+" "+missionItem.missionNum, MGTextField.hAlign.center, MGTextField.vAlign.center, null, null, 28);
		missionText.transform.position = rewardNum.transform.position+(slantForward*(rewardNum.w2+missionText.w2+25));
		missionText.y += missionText.h2+5;
		missionText.z -= 100+50;
		_missionPassedItems.Add(missionText);
		
		MGTextField complete = createText(GE_CopyDeck.Complete+"!", MGTextField.hAlign.center, MGTextField.vAlign.center, GE_Assets.instance.color_UI_gold, null, 28);
		complete.transform.position = rewardNum.transform.position+(slantForward*(rewardNum.w2+complete.w2+25));
		complete.y -= complete.h2-5;
		complete.z -= 100+50;
		_missionPassedItems.Add(complete);
		
		_missionPassNotificationTimer = 3;
	}
	
	/// <summary>
	/// Does nothing until the coin readout exists. A redraw happens when the value changes or after
	/// Update has blanked the text, so a repeated combo reappears. Each redraw resets the text to
	/// white at scale 1, and Update then eases it back toward gold and 0.75.
	/// </summary>
	public void showCoinCombo (int inComboVal) {
		if (_coins != null) {
			if (_comboDisplay == null) {
				_comboDisplay = createText("+"+inComboVal, MGTextField.hAlign.right, MGTextField.vAlign.center, GE_Assets.instance.color_UI_gold, GE_Assets.instance.englishFont, 72);
				// Placed left of the coins by one and a half coin-text widths.
				_comboDisplay.x = _coins.x-_coins.w-_coins.w2;
				_comboDisplay.y = _coins.y-_coins.h-_comboDisplay.h;
			}
			
			if (_displayedComboVal != inComboVal || _comboDisplay.currentString == string.Empty) {
				_comboDisplay.setString ("+"+inComboVal);
                _comboDisplay.x = _coins.x - _coins.w - _coins.w2;
                _comboDisplay.setColor (Color.white);
			    _comboDisplay.s = 1;
				_displayedComboVal = inComboVal;
			}
		}
	}
	
	/// <summary>
	/// Needs generateMainHUD to have run first, since _distance is created there.
	/// </summary>
	public void resetDistance () {
		_distance.setString("0");
	}

	/// <summary>
	/// Update keeps easing the tutorial thumb from this position.
	/// </summary>
	public void setThumbPosition (Vector3 inPosition) {
		_thumbPosition = inPosition;
	}
	
	public void tutorialWon () {
		if (_tutorialMainHeading != null) {
			_tutorialMainHeading.setString(GE_CopyDeck.TrainingComplete);	
		}
	}
    
	/// <summary>
	/// Refreshes the HUD each frame. The main HUD is built once no quote is showing and the mission
	/// preview is empty; guarded calls make repeats harmless.
	/// </summary>
	public override void Update () {
		base.Update();

        if (_ammoParticleCache != null && _particleCacheTimer > 3)
        {
            _ammoParticleCache.destruct();
        }


        if (_carQuote != null) {
			_quoteTimer += Time.deltaTime;
			
			if (_quoteTimer > 5f || GE_GameEngine.instance.activeCar == null || GE_GameEngine.instance.activeCar.z > 0) {
				_carQuote.destruct();
				if (_carQuoteSource != null) {
					_carQuoteSource.destruct();
					generateMainHUD();
				}
			}
		} 
        else if (_carQuote == null && _missionPreviewItems != null && _missionPreviewItems.Count == 0)
        {
			generateMainHUD();
            // While paused the back button stays hidden under the pause menu's home button.
            if (_backBtn != null && !GE_GameEngine.instance.isPaused)
            {
                _backBtn.visible = true;
            }
		}
		
		if (_comboDisplay != null) {
			// Each frame the combo closes a quarter of the gap to scale 0.75 and half the gap to
			// gold, e.g. scale 1 → 0.9375 → 0.8906.
			_comboDisplay.s += (0.75f-_comboDisplay.s)*0.25f;
			_comboDisplay.setColor(_comboDisplay.currentColor+(GE_Assets.instance.color_UI_gold-_comboDisplay.currentColor)*0.5f);
			// Once the engine's combo timer runs out the text is blanked. This empty string is
			// also what lets showCoinCombo redraw the same value.
			if (GE_GameEngine.instance.comboTimer < 0) {
				_comboDisplay.setString(string.Empty);
			}
		}
		
		// Shared by both banner blocks below. Once the distance banner has shrunk this frame, the
		// passed-mission banner is also destroyed if one is showing.
		bool bannerShrunk = false;
		
		if (_mphDisplay != null) {
			_mphDisplay.gameObject.SetActive(true);
		}
		
		//distance bonus
		
		if (_distanceBonusItems.Count > 0) {
			
			if (_mphDisplay != null) {
				_mphDisplay.gameObject.SetActive(false);
			}
			
			_distanceBonusNotificationTimer -= MGTime.deltaTime;
			
			// After the 3 seconds every item halves in scale each frame. When any drops below 0.1
			// the whole banner goes; a coin icon at 0.5 passes 0.25 and 0.125 and reaches 0.0625
			// on the third frame.
			if (_distanceBonusNotificationTimer < 0) {
				foreach (MGBaseObject item in _distanceBonusItems) {
                    if (item != null){
                        item.s *= 0.5f;
                        if (item.s < 0.1f)
						{
							bannerShrunk = true;
						}
					}
					else
					{
                        Debug.LogWarning("@@@ null obj, fix here");
					}
				}
			}
			
			if (bannerShrunk) {
				foreach (MGBaseObject item in _distanceBonusItems) {
					item.destruct();
				}
				_distanceBonusItems.Clear();
			}
		}
		
		//mission passed
        
		if (_missionPassedItems.Count > 0) {
			
			if (_mphDisplay != null) {
				_mphDisplay.gameObject.SetActive(false);
			}
			
			_missionPassNotificationTimer -= MGTime.deltaTime;
			
			if (_missionPassNotificationTimer < 0) {
				foreach (MGBaseObject item in _missionPassedItems) {
					if (item != null) {
						item.s *= 0.5f;
						if (item.s < 0.1f) {
							bannerShrunk = true;
						}
					} else {
						Debug.LogWarning("@@@ null obj, fix here");
					}
				}
			}
			
			if (bannerShrunk) {
				foreach (MGBaseObject item in _missionPassedItems) {
					item.destruct();
				}
				_missionPassedItems.Clear();
			}
		}
		
		if (GE_GameEngine.instance != null) {
			
			// Tutorial mode suppresses the first-touch step and shows the finger guide only in
			// phases 0 and 1. The headings and drag hint are created once each, on demand.
			if (GE_GameEngine.instance.isTutorial) {
				GE_GameEngine.instance.skipFirstTouch();
				
				if (GE_GameEngine.instance.tutorialPhase < 2) {
					if (_tutorialContainer == null) {
						_tutorialContainer = createObj(GE_Assets.instance.tutorialFinger);
						_tutorialContainer.LPZ();
						_tutorialContainer.LRI();
						// Turns the finger model 180 degrees about its local y axis after its
						// local position and rotation are reset.
						_tutorialContainer.lry = MathLib.R180;

						_tutorialThumb = _tutorialContainer.transform.Find("thumb");
						_tutorialNib = _tutorialContainer.transform.Find("nib");
					}
				} else {
					
					if (_tutorialContainer != null) {
						_tutorialContainer.destruct();
					}
				}
				
				if (_tutorialMainHeading == null) {
					_tutorialMainHeading = createText(GE_CopyDeck.TrainingStage, MGTextField.hAlign.center, MGTextField.vAlign.center);
					_tutorialMainHeading.s = 1.25f;
					_tutorialMainHeading.y = topBorder-220;
				}
				
				if (_tutorialSubHeading == null) {
					_tutorialSubHeading = createText(".", MGTextField.hAlign.center, MGTextField.vAlign.center, null, null, 48, rightBorder*1.33f);
					_tutorialSubHeading.s = 0.75f;
					_tutorialSubHeading.y = _tutorialMainHeading.y-_tutorialMainHeading.h2-_tutorialSubHeading.h2-75;	
				}

                if (_tutorialDragHint == null)
                {
                    _tutorialDragHint = createText(GE_CopyDeck.DragOrSwipe, MGTextField.hAlign.center, MGTextField.vAlign.center);
                    _tutorialDragHint.y = bottomBorder + 150;
                }
				
				if (_tutorialContainer != null) {
					
					_swipeSin += 0.04f;
					// The thumb eases toward x = sin(phase)*90. The target y equals the current y,
					// so only x moves; the phase grows 0.04 per frame.
					_thumbPosition += (new Vector3(Mathf.Sin(_swipeSin)*90, _thumbPosition.y, 0)-_thumbPosition)*MGTime.delta25;
					
					_tutorialThumb.position = _thumbPosition;
					
					// Steering input is divided by 3.4 and smoothed, then mapped to the nib's x at
					// -185 per unit, e.g. input 3.4 drives it toward -185.
					float _t = GE_GameEngine.instance.inputTurn/3.4f;
					
					_steerTP += (_t-_steerTP)*MGTime.delta50;
					_tutorialNib.transform.position = new Vector3(_steerTP*-185, _tutorialNib.transform.position.y, _tutorialNib.transform.position.z);
				}
				
				if (GE_GameEngine.instance.tutorialSuccessTimer > 1.5f) {
					
					_tutorialSubHeading.setString(GE_CopyDeck.Success);
					
					// Flashes by tenths of a second: with timer*100 mod 10, 1.57 gives 7 (white)
					// and 1.53 gives 3 (blue).
					if (MathLib.modFloat(GE_GameEngine.instance.tutorialSuccessTimer*100, 10) > 5f) {
						_tutorialSubHeading.setColor(Color.white);
					} else {
						_tutorialSubHeading.setColor(Color.blue);
					}
				} else {
					
					_tutorialSubHeading.setColor(Color.white);
					
					switch (GE_GameEngine.instance.tutorialPhase) {
						case 0 :
                            string s = GE_CopyDeck.TutorialHint;
                            // Substitutes the seconds remaining for each "#" in the hint text
                            // during phase 0.
                            s = s.Replace("#", GE_GameEngine.instance.tutorialSecondsRemaining.ToString());
                            _tutorialSubHeading.setString(s);
							break;
						default :
							break;
					}
				}
			}

			if (_distance != null) {
				// "n0" formats with no decimals and the current culture's group separators.
				_distance.setString(Mathf.Round(GE_GameEngine.instance.getPlayerDist()/10f).ToString("n0"));
			}
			
			if (_coins != null) {
				_coins.setString(GE_GameEngine.instance.getNumCoinsTotal().ToString("n0"));
			}

			// The stored record is read before the comparison below. The new-record tag appears
			// once per build of this screen, and only when a record above 0 exists, this is
			// neither the tutorial nor a fixed track, and the HUD distance exists.
			int _prevFrMax = GE_GameSettings.getDistanceRecord(GE_GameEngine.instance.level); 

			if (!_displayedNewRecord && GE_GameSettings.getDistanceRecord(GE_GameEngine.instance.level) > 0 && !GE_GameEngine.instance.isTutorial && GE_GameEngine.instance.getPlayerDist() > _prevFrMax && _distance != null && !GE_GameEngine.instance.currentLevel.fixedTrack) {
				_newRecord = createText(GE_CopyDeck.NewRecord, 24);
				_newRecord.x = rightBorder-_newRecord.w2-65;
				_newRecord.y = topBorder-_newRecord.h2-25;
				_newRecordTimer = 3;
				MGBaseObject _bg = createSprite("gNewRecordBG");
				// The background is parented to the text, so it moves with the text and is
				// destroyed along with it.
				_bg.transform.parent = _newRecord.transform;
				_bg.s = 0.75f;
				_bg.LPZ();
				_bg.y -= 7.5f;
				_bg.z += 50;
				_bg.framerate = 1;
				_bg.loopAnimation = true;
				_displayedNewRecord = true;
				ScaleTextFitObject(_newRecord, _bg, 0.9f, 0.4f);
			}
			
			
			if (_newRecord != null) {
				_newRecordTimer -= MGTime.deltaTime;
				// Alternates white and dark grey using the same tenth-of-a-second test as the
				// tutorial flash, for 3 seconds.
				if (MathLib.modFloat(_newRecordTimer*100, 10) > 5f) {
					_newRecord.setColor(Color.white);
				} else {
					_newRecord.setColor(GE_Assets.instance.color_UI_darkGrey);
				}
				
				if (_newRecordTimer < 0) {
					_newRecord.destruct();
				}
			}
			

			// Pressing M shows the passed-mission banner for the current mission.
			if (Input.GetKeyDown (KeyCode.M)) {
				showMissionPassed(GE_GameSettings.getCurrentMission());
			}
		}
	}

    /// <summary>
    /// Swaps the icon at once, then runs the action only after the wiggle finishes: discard if
    /// recording, start otherwise.
    /// </summary>
    void handleStartReplayRecord(MGUIInteraction uii)
    {
        if (MGReplaySystem.IsRecording())
        {
            uii.parentObj.swapSpriteDataByName("gIconReplaykit");
            StartCoroutine(RecordingWiggle(uii, MGReplaySystem.DiscardRecording));
        }
        else
        {
            uii.parentObj.swapSpriteDataByName("gIconReplaykitOn");
            StartCoroutine(RecordingWiggle(uii, MGReplaySystem.StartRecording));
        }
    }

    /// <summary>
    /// For half a second of Time.deltaTime, scale follows 0.75 + clamp01(sin(angle))*0.6, so
    /// between 0.75 and 1.35, with angle starting at 55 and rising 12.5 per second. The button
    /// tilts up to 10 degrees only while enlarged and stays upright otherwise. The passed action is
    /// called once after the loop.
    /// </summary>
    IEnumerator RecordingWiggle(MGUIInteraction uii, Action ActionAfterWiggle)
    {


        var t = uii.parentObj.transform;
        var prevRot = t.localEulerAngles;
        var scale = t.localScale;
        var angle = 55f;
        var wiggleForTime = 0.5f;
        var scaleSm = 0f;
        while (wiggleForTime > 0)
        {
            scaleSm = Mathf.Sin(angle);
            scale.x = 0.75f + Mathf.Clamp01(scaleSm) * 0.6f;
            scale.y = 0.75f + Mathf.Clamp01(scaleSm) * 0.6f;
            t.localScale = scale;
            angle += 12.5f * MGTime.deltaTime;
            wiggleForTime -= Time.deltaTime;
            yield return new WaitForEndOfFrame();

            if (scale.x > 0.75f)
            {
                prevRot.z = Mathf.Sin(angle * 4) * 10;
                t.localEulerAngles = prevRot;
            }
            else
            {
                prevRot.z = 0;
                t.localEulerAngles = prevRot;
            }
        }

        ActionAfterWiggle();
        yield return null;

    }

    /// <summary>
    /// Waits 1 second, then sets the icon to match whether recording is running. After 4 more
    /// seconds it hides the button. Null checks cover the button being absent, e.g. on the tutorial
    /// track.
    /// </summary>
    IEnumerator CheckRecordingUnderway(MGBaseObject btn)
    {
        if (MGReplaySystem.isAvailable)
        {
            yield return new WaitForSeconds(1);
            if(btn != null)
            {
            btn.swapSpriteDataByName(MGReplaySystem.IsRecording() ? "gIconReplaykitOn" : "gIconReplaykit");
            }
            yield return new WaitForSeconds(4);
            if (btn != null)
            {
                btn.visible = false;
            }
            yield return null;
        }
    }
}
