using UnityEngine;

/// <summary>
/// Shows the preloader briefly, then starts the pending level.
/// </summary>
public class UI_Screen_LevelLoad : UI_Screen_Thumbdrift_Base
{
	private float _loadTimer;

	private bool _levelStarted;

	public UI_Screen_LevelLoad ()
	{
	}

	public override void init ()
	{
		base.init ();
		_triggerMenuMusic = false;
	}

	protected override void createScreenArrangement ()
	{
		base.createScreenArrangement ();
		_levelStarted = false;
		_uiCamera.clearFlags = CameraClearFlags.SolidColor;
		_bg.visible = false;
		animatedUIEnabledOnNewObjects = false;
		MGBaseObject preloader = createSprite ("preloaderGraphic", null);
		preloader.x = 0f;
		animatedUIEnabledOnNewObjects = true;
	}

	public override void Update ()
	{
		base.Update ();
		_loadTimer += MGTime.deltaTime;
		// The 0.33 second delay lets the preloader render before the level start work; the call
		// runs once, on the first frame past the delay.
		if (_loadTimer > 0.33f && !_levelStarted) {
			_levelStarted = true;
			GE_Main.instance.startLevel (GE_Main.instance.pendingLevel);
			GE_Main.instance.setIntro ();
		}
	}
}
