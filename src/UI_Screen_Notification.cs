/*
 * Full-screen notification overlay that rebuilds its contents for either a level message or a
 * newly unlocked car, dismissed by a tap. createScreenArrangement zeroes a timer that Update
 * advances by MGTime.deltaTime, and handleUp only dismisses once that timer passes half a second,
 * so a tap carried over from the previous screen is not consumed. Both create methods clear the
 * previous contents with destructObjects before adding new items, so calling either one again
 * replaces the old notification. The static instance is only set once init has run.
 */
using UnityEngine;


public class UI_Screen_Notification : UI_Screen_Thumbdrift_Base
{
    static UI_Screen_Notification _instance;

    float _clickTimer = 0;

	public UI_Screen_Notification(): base(){

	}

    /// <summary>
    /// Menu music is switched off before base.init so the base setup reads the flag already
    /// cleared.
    /// </summary>
    public override void init()
    {
        _triggerMenuMusic = false;
        base.init();

        _instance = this;
    }

    public static UI_Screen_Notification instance { get { return _instance; } }

    protected override void createScreenArrangement()
    {
        // The background is disabled before the base arrangement is built, since each notification
        // adds its own dark backdrop.
        _useBG = false;
        base.createScreenArrangement();

        _clickTimer = 0;
    }

    public override bool handleUp(int tID, Vector3 tPosition)
    {
        // Once more than 0.5 has accumulated, a release closes the screen and returns true, so the
        // base never sees it.
        if(_clickTimer > 0.5f)
        {
            // During a game this goes to the game-over UI; outside one it opens level select
            // instead.
            if(GE_GameEngine.instance != null)
            {
                GE_GameEngine.instance.setGameoverUI();
            }else{
                MGMenuSystem.instance.openUIScreen<UI_Screen_LevelSelect>(string.Empty);
            }
            return true;
        }
        return base.handleUp(tID, tPosition);
    }

    public void createLevelNotification(string title, string body, string customULSprite = "")
    {
        _hSlamIntroStack = 0;

        destructObjects();

        MGBaseObject customBanner = null;

        // The banner is added only when a sprite name is given.
        if (customULSprite != string.Empty)
        {
            customBanner = addHorizontalSlamItem(customULSprite, new Vector3(0, 0, 15), -1);
            // Scales the banner to 1.1 times twice rightBorder; for example rightBorder 480 and
            // baseW 256 give 960 / 256 * 1.1 = 4.125.
            customBanner.s = (MGUIScreenBase.rightBorder * 2) / customBanner.baseW * 1.1f;
            customBanner.sy *= 0.85f;
        }

        MGBaseObject backdrop = addHorizontalSlamItem("g256Square", new Vector3(0, 0, 25), -1);
        MGMeshUtil.setMeshColor(backdrop, new Color(0, 0, 0, 0.75f));
        // The backdrop size uses a fixed 256 instead of baseW and is doubled, which gives twice
        // the screen extent.
        backdrop.sx = (MGUIScreenBase.rightBorder * 2) / 256 * 2;
        backdrop.sy = (MGUIScreenBase.topBorder * 2) / 256 * 2;

        MGTextField titleText = createText(title, MGTextField.hAlign.center, MGTextField.vAlign.center, null, null, 64);
        titleText.y = 25;
        UnityEngine.UI.Shadow shadow = titleText.gameObject.AddComponent<UnityEngine.UI.Shadow>();
        shadow.effectColor = new Color(0, 0, 0, 0.5f);
        shadow.effectDistance = new Vector2(2.5f, -4f);

        MGTextField bodyText = createText(body, MGTextField.hAlign.center, MGTextField.vAlign.center, null, null, 48);
        // Stacks the body under the title with an 8 gap: a title at 25 with h2 32 and body h2 24
        // puts the body at 25 - 32 - 24 - 8 = -39.
        bodyText.y = titleText.y - titleText.h2 - bodyText.h2 - 8;
        shadow = bodyText.gameObject.AddComponent<UnityEngine.UI.Shadow>();
        shadow.effectColor = new Color(0, 0, 0, 0.5f);
        shadow.effectDistance = new Vector2(2.5f, -4f);
    }

    public void createCarNotification(GE_PlayerCar car)
    {
        _hSlamIntroStack = 0;

        destructObjects();
        
        MGBaseObject band = null;
        
        band = addHorizontalSlamItem("g256Square", new Vector3(0, 0, 15), -1);
        MGMeshUtil.setMeshColor(band, GE_Assets.instance.color_UI_darkGrey);
        band.sx = (MGUIScreenBase.rightBorder * 2) / band.baseW * 1.1f;
        band.sy = 1;
        
        MGBaseObject backdrop = addHorizontalSlamItem("g256Square", new Vector3(0, 0, 25), -1);
        MGMeshUtil.setMeshColor(backdrop, new Color(0, 0, 0, 0.75f));
        backdrop.sx = (MGUIScreenBase.rightBorder * 2) / 256 * 2;
        backdrop.sy = (MGUIScreenBase.topBorder * 2) / 256 * 2;
        
        MGTextField headingText = createText(GE_CopyDeck.NewCarUnlocked, MGTextField.hAlign.left, MGTextField.vAlign.center, null, null, 64);
        headingText.ly = -35;
        // The heading is left-aligned and starts 40% of the band width left of centre.
        headingText.lx = -band.w * 0.4f;
        UnityEngine.UI.Shadow shadow = headingText.gameObject.AddComponent<UnityEngine.UI.Shadow>();
        shadow.effectColor = new Color(0, 0, 0, 0.5f);
        shadow.effectDistance = new Vector2(2.5f, -4f);
        
        MGTextField carNameText = createText(car.carDisplayName, MGTextField.hAlign.left, MGTextField.vAlign.center, null, null, 48);
        carNameText.y = headingText.y - headingText.h2 - carNameText.h2 - 8;
        carNameText.lx = headingText.lx;
        shadow = carNameText.gameObject.AddComponent<UnityEngine.UI.Shadow>();
        shadow.effectColor = new Color(0, 0, 0, 0.5f);
        shadow.effectDistance = new Vector2(2.5f, -4f);

        MGBaseObject carHolderObj = addHorizontalSlamItem("g256Square", new Vector3(0, 0, 25), -1);
        MGMeshUtil.setMeshColor(carHolderObj, Color.clear);

        // The clone has its component disabled and its collider deactivated, so it is shown
        // without running as a car.
        GE_PlayerCar pCar = createObj<GE_PlayerCar>(car.transform);
        pCar.enabled = false;
        pCar.colliderObj.SetActive(false);
        pCar.transform.parent = carHolderObj.transform;
        pCar.transform.localPosition = new Vector3(210, -60, -275);
        pCar.transform.localRotation = Quaternion.Euler(5, 200, 15);
        pCar.s = 100;

        // Moves the whole clone hierarchy onto the MGUI layer.
        MGTools.recursiveLayerChange(pCar.transform, "MGUI");
    }

    public override void Update()
    {
        base.Update();

        _clickTimer += MGTime.deltaTime;
    }
}
