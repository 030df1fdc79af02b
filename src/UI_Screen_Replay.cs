/*
 * Runs a replay screen where the player scrubs through a recorded run with a time slider, moves
 * the replay camera by dragging, pinching or using the mouse wheel, and shares a square screenshot
 * with a generated message. createScreenArrangement builds the share button, slider, viewfinder
 * corners and a hidden share overlay. Pressing share swaps the corners for the overlay and arms a
 * counter that Update advances, so frameCap starts on the second Update and reads pixels at end of
 * frame. frameCap picks a message and hands it and the image to MGSocial, and OnShareComplete
 * later hides the overlay and opens the did-share screen. Each Update eases currentTime toward
 * targetTime and sends it to the engine's replay point.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class UI_Screen_Replay : UI_Screen_Thumbdrift_Base {
	MGBaseObject 	_timeBar;
	MGBaseObject 	_timeHandle;
	/// <summary>
	/// Set by handleDown and cleared by handleUp; together they decide what handleMoved drives.
	/// </summary>
	bool 			_timeDrag;
	bool 			_cameraDrag;
	/// <summary>
	/// Both lie in 0..1. handleMoved clamps targetTime, and Update eases currentTime toward it, so
	/// the screen opens at the end of the run and glides back to the middle.
	/// </summary>
	public float 	targetTime = 0.5f;
	public float 	currentTime = 1;
	/// <summary>
	/// The fraction of the remaining gap that currentTime closes each Update; Update also grows it
	/// toward 1, so the glide starts slow and speeds up.
	/// </summary>
	public float	timeEase = 0.001f;



	MGButton _btnShareConfirm;

	/// <summary>
	/// Holds the square capture; frameCap destroys any earlier texture before making a new one.
	/// </summary>
	public Texture2D _shareImage;
	GameObject _crossHairs;
	GameObject _shareOverlays;
	/// <summary>
	/// Blocks further share presses until frameCap has finished.
	/// </summary>
	bool _didShare;
	bool _doFrameCap;
	/// <summary>
	/// Counts Updates since the share press so the capture waits for the new layout to be drawn.
	/// </summary>
	int _doFrameCapBuffer;
	/// <summary>
	/// Turns the replay camera a little each Update until the player drags the camera or presses
	/// share.
	/// </summary>
	bool _doAutoOrbit;

	public override void init(){
		base.init();
	}

	protected override void createScreenArrangement(){

		_useBG = false;

		// Start with no capture pending.
		_doFrameCapBuffer = 0;
		_doFrameCap = false;

		MGLocalStorage.setInt("hasUsedReplay", 1);

		base.createScreenArrangement();

		// Auto-orbit runs only while the stored flag is still 0. A camera drag stops it and sets
		// the flag, so it stays off on later visits.
		_doAutoOrbit = MGLocalStorage.getFloat("didAutoShareOrbit", 0f) == 0f;

		createBackBtn(false);

		currentTime = 1f;
		targetTime = 0.5f;
		timeEase = 0.001f;

		if(GE_GameEngine.instance!=null){
			// Random starting zoom in 0..0.5, which later zoom gestures adjust.
			GE_GameEngine.instance.replayCamZoomAdjust = Random.value * 0.5f;
			Debug.Log("GE_GameEngine.instance.replayCamZoomAdjust: " + GE_GameEngine.instance.replayCamZoomAdjust);
		}

		_btnShareConfirm = createButtonSprite("btnShareForCoins", handleShareConfirm);
		_btnShareConfirm.s = 0.75f;
		_btnShareConfirm.y = bottomBorder + _btnShareConfirm.h2 + 40;

		MGTextField.defaultFont = GE_Assets.instance.currentFont;
		var shareText = createText(GE_CopyDeck.Share, MGTextField.hAlign.center, MGTextField.vAlign.center, Color.white);
		shareText.transform.rotation = Quaternion.identity;
		// Centers the label on the left 58% of the button: that band runs from -0.5w to +0.08w, so
		// its center is at -0.21w.
		shareText.x = _btnShareConfirm.x - _btnShareConfirm.w * 0.42f/2;
		shareText.y = _btnShareConfirm.y;
		containTextInFrame(shareText, _btnShareConfirm.w * 0.58f, _btnShareConfirm.h * 0.8f);
		shareText.transform.SetParent(_btnShareConfirm.transform);



		// Eligible players get a "100" in the right-hand band. Otherwise the sprite swaps to the
		// no-coins art and the label moves to x = 0.
		if(GE_GameSettings.eligibleForShareCoins){

			var shareedHundo100 = createText("100", MGTextField.hAlign.center, MGTextField.vAlign.center, Color.black, GE_Assets.instance.englishFont);
			shareedHundo100.transform.rotation = Quaternion.identity;
			shareedHundo100.x = _btnShareConfirm.x + _btnShareConfirm.w * 0.58f/2 - 20;
			shareedHundo100.y = _btnShareConfirm.y;
			containTextInFrame(shareedHundo100, _btnShareConfirm.w * 0.3f, _btnShareConfirm.h * 0.8f);
			shareedHundo100.transform.SetParent(_btnShareConfirm.transform);
			MGTextField.defaultFont = GE_Assets.instance.currentFont;

		}else{
			_btnShareConfirm.swapSpriteData(MGAtlasLoader.getSpriteNamed("btnShareNoCoins"));
			shareText.x = 0;
		}

		var clockIcon = createSprite("gClockIcon");
		_timeBar = createSprite("gTimerBar");
		_timeBar.s = 0.75f;
		_timeHandle = createSprite("gTimeSlider");
		_timeHandle.s = 0.75f;

		_timeBar.y = bottomBorder + _timeBar.h2 + 170;
		// Starts the handle at the bar's right end, matching currentTime = 1; Update moves it from
		// then on.
		_timeHandle.x = _timeBar.w2;
		_timeHandle.y = _timeBar.y - 10;

		clockIcon.x = 0;
		clockIcon.y = _timeHandle.y + _timeHandle.h2 + clockIcon.h2 + 10;


		_crossHairs = new GameObject("crossHairs");
		_crossHairs.transform.parent = this.transform;

		// Four copies of one corner sprite. UR is unrotated and the others turn 180 or ±90 degrees
		// to face their corners.
		var cornUR = createSprite("gViewFinderCorner");
		cornUR.transform.parent = _crossHairs.transform;
		var cornUL = createSprite("gViewFinderCorner");
		cornUL.transform.parent = _crossHairs.transform;
		var cornBR = createSprite("gViewFinderCorner");
		cornBR.transform.parent = _crossHairs.transform;
		var cornBL = createSprite("gViewFinderCorner");
		cornBL.transform.parent = _crossHairs.transform;

		cornUL.rz = MathLib.R180;
		cornBR.rz = MathLib.R90;
		cornBL.rz = -MathLib.R90;

		_shareOverlays = new GameObject("shareOverlays");
		_shareOverlays.transform.parent = this.transform;

		// New objects skip the animated-UI setup while the overlay is built; this is switched back
		// on once the overlay is done.
		animatedUIEnabledOnNewObjects = false;

		var shareLogo = createSprite("gCALVAVEXLogo");
		shareLogo.transform.parent = _shareOverlays.transform;
		var bottomFrame = createSprite("gShareFrame");
		bottomFrame.transform.parent = _shareOverlays.transform;

		// Portrait places the corners and frame using the right and left borders alone, drawing a
		// width-sized square that matches the square frameCap crops. Landscape does the same with
		// the top and bottom borders.
		if(isPortrait){
			cornUR.x = rightBorder - cornUR.w2 - 20;
			cornUR.y = cornUR.x;
			cornUL.x = leftBorder + cornUL.w2 + 20;
			cornUL.y = cornUL.x;
			cornBR.x = leftBorder + cornBR.w2 + 20;
			cornBR.y = -cornBR.x;
			cornBL.x = rightBorder - cornBL.w2 - 20;
			cornBL.y = -cornBL.x;

			// Scales the frame so it spans twice the border distance, the full width of that
			// square.
			bottomFrame.s = rightBorder*2/bottomFrame.baseW;
			bottomFrame.y = -rightBorder+bottomFrame.h2 - 0;

			shareLogo.s = 1f;
			shareLogo.x =  leftBorder + shareLogo.w2 + 45;
			shareLogo.y = rightBorder - shareLogo.h2 - 0;

		}else{
			cornUR.x = topBorder - cornUR.w2 - 20;
			cornUR.y = cornUR.x;
			cornUL.x = bottomBorder + cornUL.w2 + 20;
			cornUL.y = cornUL.x;
			cornBR.x = bottomBorder + cornBR.w2 + 20;
			cornBR.y = -cornBR.x;
			cornBL.x = topBorder - cornBL.w2 - 20;
			cornBL.y = -cornBL.x;

			bottomFrame.y = bottomBorder + bottomFrame.h2 - 0;
			bottomFrame.s = topBorder*2/bottomFrame.baseW;

			shareLogo.s = bottomFrame.s;
			shareLogo.x =  bottomBorder + shareLogo.w2 + 45;
			shareLogo.y = topBorder - shareLogo.h2 - 0;
		}
		Debug.Log("bottomFrame.s: " + bottomFrame.s);

		var scoreLabelP2 = this.createText(GE_GameEngine.instance.getDisplayPlayerDist().ToString("n0"), MGTextField.hAlign.left, MGTextField.vAlign.center, GE_Assets.instance.color_UI_gold, GE_Assets.instance.englishFont, 72);
		scoreLabelP2.x =  leftBorder + 40;
		scoreLabelP2.y =  bottomFrame.y - bottomFrame.h2 + 42 * bottomFrame.s;
		scoreLabelP2.z = scoreLabelP2.z - 25;
		scoreLabelP2.transform.SetParent(_shareOverlays.transform);


		var carNameLabelP2 = this.createText(GE_GameEngine.instance.currentCarName, MGTextField.hAlign.left, MGTextField.vAlign.center, Color.white, null, 84);
		// Places the car name 50 units past the end of the score label along slantForward.
		carNameLabelP2.transform.position = scoreLabelP2.transform.position + slantForward * (scoreLabelP2.w + 50);
		carNameLabelP2.transform.SetParent(_shareOverlays.transform);
		// Shrinks a long name to fit 75% of rightBorder. For example, rightBorder 500 and width
		// 500 give s = 375/500 = 0.75.
		if(carNameLabelP2.w > rightBorder * 0.75f){
			carNameLabelP2.s = rightBorder * 0.75f/ carNameLabelP2.w;
		}

		Debug.Log("GE_GameEngine.instance.currentCarLogo: " + GE_GameEngine.instance.currentCarLogo);

		// The car logo is added only when the engine reports a non-empty logo name.
		if(GE_GameEngine.instance.currentCarLogo != string.Empty){
			var shareCarLogo = createSprite(GE_GameEngine.instance.currentCarLogo);
			shareCarLogo.s = 0.75f;
			shareCarLogo.x = rightBorder - shareCarLogo.w2 - 15;
			shareCarLogo.y = shareLogo.y + shareLogo.h2  - shareCarLogo.h2 - 15;
			shareCarLogo.transform.SetParent(_shareOverlays.transform);
		}

		// Three stat labels stack at +0.25, about 0 and -0.245 of the frame's half-height, all
		// with the same slantForward offset.
		var shareLabelTotalDist = createText(GE_GameSettings.totalDistanceDisplay, MGTextField.hAlign.left, MGTextField.vAlign.center, Color.white * 0.8f, GE_Assets.instance.englishFont, 30);
		shareLabelTotalDist.transform.position = bottomFrame.transform.position + new Vector3(0, bottomFrame.h2*0.25f, 0) + slantForward * (rightBorder - 90 * bottomFrame.s);
		shareLabelTotalDist.transform.SetParent(_shareOverlays.transform);

		var shareLabelRecord = createText(GE_GameSettings.getDistanceRecordAdjusted(GE_GameEngine.instance.level).ToString("n0"), MGTextField.hAlign.left, MGTextField.vAlign.center, Color.white * 0.8f, GE_Assets.instance.englishFont, 30);
		shareLabelRecord.transform.position = bottomFrame.transform.position + new Vector3(0, bottomFrame.h2*-0.005f, 0) + slantForward * (rightBorder - 90 * bottomFrame.s);
		shareLabelRecord.transform.SetParent(_shareOverlays.transform);

		var shareLabelDeath = createText(GE_GameSettings.totalDeaths.ToString("n0"), MGTextField.hAlign.left, MGTextField.vAlign.center, Color.white * 0.8f, GE_Assets.instance.englishFont, 30);
		shareLabelDeath.transform.position = bottomFrame.transform.position + new Vector3(0, bottomFrame.h2*-0.245f, 0) + slantForward * (rightBorder - 90 * bottomFrame.s);
		shareLabelDeath.transform.SetParent(_shareOverlays.transform);


		animatedUIEnabledOnNewObjects = true;

		// The overlay stays hidden until a share press.
		_shareOverlays.gameObject.SetActive(false);
	}


	public override void openScreen(){
		base.openScreen();
	}

	void handleShareConfirm(MGUIInteraction uii){

		// Ignores repeat presses while a capture is pending.
		if(_didShare) return;

		_crossHairs.gameObject.SetActive(false);
		_shareOverlays.gameObject.SetActive(true);

		_btnShareConfirm.visible = false;
		_backBtn.visible = false;

		_handleBackButton = false;
		// Update starts the capture later, so the overlay and the hidden buttons are drawn before
		// pixels are read.
		_doFrameCap = true;
		_doFrameCapBuffer = 0;
		_didShare = true;

		_doAutoOrbit = false;
		// Stopping auto-orbit and zeroing timeEase makes the scrub glide restart from rest; Update
		// then slowly raises timeEase again.
		timeEase = 0;
	}

	IEnumerator frameCap(){
		// ReadPixels takes the current render target, so the read waits until this frame has
		// finished rendering.
		yield return new WaitForEndOfFrame();

		// Centers the square crop. Portrait 1080x1920 gives 840, so 1080x1080 is read from y =
		// 420. Landscape 1920x1080 gives -840, so the read starts at x = 420.
		float cropBuffer = Screen.height - Screen.width;

		if(_shareImage != null) Destroy(_shareImage);

		if(isPortrait){
			_shareImage = new Texture2D(Screen.width, Screen.width);
		}else{
			_shareImage = new Texture2D(Screen.height, Screen.height);
		}

		_shareImage.ReadPixels(isPortrait ? new Rect(0, cropBuffer/2, _shareImage.width, _shareImage.height) : new Rect(-cropBuffer/2, 0, _shareImage.width, _shareImage.height), 0, 0);
		_shareImage.Apply();

		Debug.LogWarning("Car was " + GE_GameSettings.selectedCar.ToLower());

		// Standard is always in the list to begin with. Under 50 distance, 90% of the time the
		// list becomes Crap alone; over 200, 30% of the time it stays Standard alone. Otherwise a
		// match on the car-name text adds one car-specific type. If the dice fail, the car checks
		// still run.
		List<DataTypes.ShareText.eShareType> shareTextByCar = new List<DataTypes.ShareText.eShareType>();
		shareTextByCar.Add(DataTypes.ShareText.eShareType.Standard);
		if(GE_GameEngine.instance.getDisplayPlayerDist() < 50 && Random.value < 0.9f){
			shareTextByCar.Clear();
			shareTextByCar.Add(DataTypes.ShareText.eShareType.Crap);
		}else if(GE_GameEngine.instance.getDisplayPlayerDist() > 200 && Random.value < 0.3f){
			shareTextByCar.Clear();
			shareTextByCar.Add(DataTypes.ShareText.eShareType.Standard);
		}else if(GE_GameSettings.selectedCar.ToLower().Contains("outatime")){
			shareTextByCar.Add(DataTypes.ShareText.eShareType.Outatime);
		}else if(GE_GameSettings.selectedCar.ToLower().Contains("radrex")){
			shareTextByCar.Add(DataTypes.ShareText.eShareType.RadRexV8);
		}else if(GE_GameSettings.selectedCar.ToLower().Contains("voxeylady")){
			shareTextByCar.Add(DataTypes.ShareText.eShareType.VoxeyLady);
		}else if(GE_GameSettings.selectedCar.ToLower().Contains("treaded") || GE_GameSettings.selectedCar.ToLower().Contains("greenpeace")){
			shareTextByCar.Add(DataTypes.ShareText.eShareType.Tank);
		}else if(GE_GameSettings.selectedCar.ToLower().Contains("gtr")){
			shareTextByCar.Add(DataTypes.ShareText.eShareType.GTR);
		}else if(GE_GameSettings.selectedCar.ToLower().Contains("jacksepticeye")){
			shareTextByCar.Add(DataTypes.ShareText.eShareType.JackSepticEye);
		}else if(GE_GameSettings.selectedCar.ToLower().Contains("romanatwod")){
			shareTextByCar.Add(DataTypes.ShareText.eShareType.RomanAtwod);
		}else if(GE_GameSettings.selectedCar.ToLower().Contains("trike")){
			shareTextByCar.Add(DataTypes.ShareText.eShareType.Trike);
		}else if(GE_GameSettings.selectedCar.ToLower().Contains("corvettec6z06")){
			shareTextByCar.Add(DataTypes.ShareText.eShareType.CorvetteC6Z06);
		}
		else{
			// Fallback: compares selectedCar exactly and case-sensitively with each enum name, and
			// logs a warning when the last name doesn't match.
			var carNames = System.Enum.GetNames(typeof(DataTypes.ShareText.eShareType));
			for(int i = 0; i < carNames.Length; i++){
				if(carNames[i] == GE_GameSettings.selectedCar){
					Debug.Log("Added shares for " + GE_GameSettings.selectedCar);
					shareTextByCar.Add((DataTypes.ShareText.eShareType)System.Enum.Parse(typeof(DataTypes.ShareText.eShareType), carNames[i]));
					break;
				}else{
					if(i == carNames.Length-1){
						Debug.LogWarning("Couldn't find share text for " + GE_GameSettings.selectedCar);
					}
				}
			}
		}

		// Standard texts are inserted at the front, so indexes 0..countForDefaults-1 are Standard
		// and the rest are car-specific.
		int countForDefaults = 0;
		var cTexts = new List<DataTypes.ShareText>();
		foreach(DataTypes.ShareText shareText in Data.shareText){
			if(shareTextByCar.Contains(shareText.shareType)){
				if(shareText.shareType == DataTypes.ShareText.eShareType.Standard){
					++countForDefaults;
					cTexts.Insert(0, shareText);
				}else{
					cTexts.Add(shareText);
				}

			}
		}

		var useRand = true;
		// When car-specific texts exist, 70% of picks come only from them. For example, with 3
		// standard and 2 car texts the range is 3..5 (max exclusive) rather than 0..5.
		if(countForDefaults != cTexts.Count && Random.value < 0.7f){
			useRand = false;
		}

		var rand = Random.Range (useRand ? 0 : countForDefaults, cTexts.Count);
		Debug.Log("Share text: " + countForDefaults + " / " + rand + " / " + useRand + " / " + cTexts.Count);
		var randomMessage = cTexts [rand].shareString;
		// Replaces the placeholders: ^ with the distance, * with the weekday name, and ~ with the
		// settings string.
		randomMessage = randomMessage.Replace ("^", GE_GameEngine.instance.getDisplayPlayerDist().ToString());
		randomMessage = randomMessage.Replace ("*", System.DateTime.Now.DayOfWeek.ToString());
		randomMessage = randomMessage.Replace ("~", GE_GameSettings.shareTextString);
		Debug.Log ("SHARED MESSAGE: " + randomMessage);

		// Removing before adding keeps the handler subscribed once, however many shares happen.
		MGSocial.ShareComplete -= this.OnShareComplete;
		MGSocial.ShareComplete += this.OnShareComplete;
		MGSocial.ShareImage(randomMessage, _shareImage);
		MGGameServices.SetAchievement(Data.achievement.share_photo);

		if(_shareImage != null) Destroy(_shareImage);

		// Restores the viewfinder and allows another share; the overlay stays visible until
		// OnShareComplete hides it.
		_crossHairs.gameObject.SetActive(true);
		_didShare = false;
	}

	void OnShareComplete(){
		// Unsubscribes first. The Unity null check then stops a destroyed screen from starting a
		// coroutine.
		MGSocial.ShareComplete -= this.OnShareComplete;
		if(this == null) return;
		StartCoroutine(WaitToFinishShareProcess());
	}

	IEnumerator WaitToFinishShareProcess(){
		// Keeps the overlay on screen for 1.5 seconds before hiding it and changing screens.
		yield return new WaitForSeconds(1.5f);
		_shareOverlays.gameObject.SetActive(false);

		MGMenuSystem.instance.openUIScreen<UI_Screen_DidShare>(string.Empty);
	}

	protected override void handleBack(MGUIInteraction uii=null){

		// On a touch, the button grows on down, resets when the touch moves outside it, and goes
		// to game over on up. A call with no touch goes straight to game over.
		if(uii!=null){
			if(uii.currentPhase == MGUIInteraction.interactionPhase.down){
				StartCoroutine(ScaleBtn (uii.parentObj, 1, 1.3f));
			}
			if(uii.currentPhase == MGUIInteraction.interactionPhase.moveOutside){
				ScaleToBase(uii.parentObj);
			}
			if(uii.currentPhase == MGUIInteraction.interactionPhase.up){
				MGMenuSystem.instance.openUIScreen<UI_Screen_Gameover>(string.Empty);
			}
		}else{
			MGMenuSystem.instance.openUIScreen<UI_Screen_Gameover>(string.Empty);
		}
	}

	public override bool handleDown (int tID, Vector3 tPosition)
	{
		var ret = base.handleDown (tID, tPosition);

		// A touch within 150 world units of the bar's height scrubs time; any other touch moves
		// the camera.
		if(Mathf.Abs(screenCamera.ScreenToWorldPoint(tPosition).y - _timeBar.y) < 150f){
			_timeDrag = true;
			_cameraDrag = false;
		}else{
			_cameraDrag = true;
		}
		return ret;
	}

	public override bool handleMoved (Vector3 tVec, int tID, Vector3 tPosition)
	{
		var ret = base.handleMoved (tVec, tID, tPosition);
		if(_timeDrag){
			// Setting timeEase to 1 makes the handle follow the finger at once. At 0.0035 per
			// unit, a 100-unit drag moves a third of the run.
			timeEase = 1;
			targetTime += tVec.x * 0.0035f;
			if(targetTime > 1) targetTime = 1;
			if(targetTime < 0) targetTime = 0;
		}
		if (_cameraDrag) {

			_doAutoOrbit = false;

			// Stored so auto-orbit stays off on later visits.
			MGLocalStorage.setFloat("didAutoShareOrbit", 1f);
			GE_GameEngine.instance.replayOrbitAdjustTarget += tVec.x * 0.001f;
			// Vertical drag changes the camera height, clamped to -0.5..0.25; the negative factor
			// makes an upward drag lower the value.
			GE_GameEngine.instance.replayCamHeightAdjustTarget += tVec.y * -0.002f;
			if(GE_GameEngine.instance.replayCamHeightAdjustTarget > 0.25f) GE_GameEngine.instance.replayCamHeightAdjustTarget = 0.25f;
			if(GE_GameEngine.instance.replayCamHeightAdjustTarget <-0.5f) GE_GameEngine.instance.replayCamHeightAdjustTarget = -0.5f;
		}
		return ret;
	}

	public override bool handleUp (int tID, Vector3 tPosition)
	{
		var ret = base.handleUp (tID, tPosition);
		_cameraDrag = false;
		_timeDrag = false;
		return ret;
	}

	public override bool handlePinchClose(float mag, float ratio, Vector3 centroid){
        var ret = base.handlePinchClose(mag, ratio, centroid);

        // Pinch-close lowers zoom to a floor of -0.33; pinch-open raises it to a ceiling of 1.33.
        GE_GameEngine.instance.replayCamZoomAdjust -= mag * 100;
        if(GE_GameEngine.instance.replayCamZoomAdjust < -0.33){
            GE_GameEngine.instance.replayCamZoomAdjust = -0.33f;
        }

        return ret;
    }

    public override bool handlePinchOpen(float mag, float ratio, Vector3 centroid){
        var ret = base.handlePinchOpen(mag, ratio, centroid);

        GE_GameEngine.instance.replayCamZoomAdjust += mag * 100;
        if(GE_GameEngine.instance.replayCamZoomAdjust > 1.33){
            GE_GameEngine.instance.replayCamZoomAdjust = 1.33f;
        }

        return ret;
    }

    public override bool handleMouseWheel(float wDelta, Vector3 mousePosition){
        var ret = base.handleMouseWheel(wDelta, mousePosition);

        GE_GameEngine.instance.replayCamZoomAdjust += wDelta * 0.05f;
        // The wheel clamps to a range of -0.5..1.33, which goes lower than the pinch floor.
        GE_GameEngine.instance.replayCamZoomAdjust = Mathf.Clamp(GE_GameEngine.instance.replayCamZoomAdjust, -0.5f, 1.33f);

        return ret;
    }

	public override void Update(){
		base.Update();

		if(_doAutoOrbit){
			// Fixed orbit step of 0.001 per frame.
			GE_GameEngine.instance.replayOrbitAdjustTarget += 0.001f;
		}

		if(_doFrameCap){
			++_doFrameCapBuffer;
			// The counter reaches 2 on the second Update after the press, and the capture
			// coroutine then starts once.
			if(_doFrameCapBuffer > 1){
				StartCoroutine(frameCap());
				_doFrameCap = false;
			}

		}


		// For example, currentTime 1, targetTime 0.5 and timeEase 0.001 give 0.9995. timeEase then
		// moves toward 1 by a share scaled by MGTime.delta10.
		currentTime += (targetTime - currentTime) * timeEase;
		timeEase += (1 - timeEase) * MGTime.delta10 * 0.01f;
		// Maps currentTime 0..1 onto the bar: 0 puts the handle at the left end and 1 at the right
		// end.
		_timeHandle.x = -_timeBar.w2 + _timeBar.w * currentTime;
		GE_GameEngine.instance.setReplayPoint(currentTime);
	}
}
