#if UNITY_ANDROID || UNITY_IPHONE || UNITY_WP8
using System.Collections;
using UnityEngine;

public class UI_Screen_GameSocial : UI_Screen_Thumbdrift_Base
{
    private MGButton _btnGamesSocial;
    private MGButton _btnAchievements;
    private MGButton _btnLeaderboards;
    private MGTextField _txtLogin;

    public UI_Screen_GameSocial()
    { }

    protected override void createScreenArrangement()
    {
        base.createScreenArrangement();

        createBackBtn(false);

        float nX, nY, nZ;

        float statXOffset = 200;
        float statHeight = 190;

        nX = 0;
        nY = 500;
        nZ = -2;
        Vector3 offset = new Vector3(0, -50, nZ);


        CreateStat(GE_CopyDeck.MissionsComplete, (GE_GameSettings.getMissionNum() - 1) + "/" + GE_GameSettings.maxMissions, new Vector3(nX - statXOffset, nY - statHeight * .38f, nZ), offset);
        CreateStat(GE_CopyDeck.MissionsSkipped, GE_GameSettings.missionsSkipped + string.Empty, new Vector3(nX + statXOffset, nY, nZ), offset);

        CreateStat(GE_CopyDeck.TotalDist, GE_GameSettings.totalDistanceAdjusted.ToString("N0"), new Vector3(nX - statXOffset, nY - statHeight * 1.5f, nZ), offset);
        CreateStat(GE_CopyDeck.TotalCrashes, GE_GameSettings.totalDeaths.ToString("N0"), new Vector3(nX + statXOffset, nY - statHeight * 1.5f + statHeight * .38f, nZ), offset);

        CreateStat(GE_CopyDeck.TotalCoins, GE_GameSettings.totalCoinsAllTime.ToString("N0"), new Vector3(nX - statXOffset, nY - statHeight * 2.5f, nZ), offset);

        CreateStat(GE_CopyDeck.Average, (GE_GameSettings.totalDistanceAdjusted / Mathf.Max(GE_GameSettings.totalDeaths, 1)).ToString("N0"), new Vector3(nX + statXOffset, nY - statHeight * 2.5f + statHeight * .38f, nZ), offset);

        MGTextField.defaultFont = GE_Assets.instance.currentFont;

        _btnAchievements = createLabeledButtonSprite(GE_CopyDeck.ScreenTitle_Achievements, "gRectangleBtn", handleAchievements, string.Empty);

        _btnAchievements.s = 1f;
        _btnAchievements.label.rz = 0;
        _btnAchievements.y = nY - statHeight * 3.75f - _btnAchievements.h2 + 50;

        if (Screen.width > Screen.height)
        {
            _btnAchievements.x = rightBorder - _btnAchievements.w2 - 20;
        }

        ScaleTextFitObject(_btnAchievements.label, _btnAchievements, 0.9f, 0.95f);
        _btnAchievements.label.x = _btnAchievements.x + _btnAchievements.w * 0.1f;

        MGBaseObject _iconAvAchievements = createSprite("gIconAchievement");
        _iconAvAchievements.x = _btnAchievements.x - _btnAchievements.w * 0.35f;
        _iconAvAchievements.y = _btnAchievements.y - _iconAvAchievements.h2 * 0;
        _iconAvAchievements.s = 0.9f;

        _iconAvAchievements.transform.SetParent(_btnAchievements.transform);



        _btnLeaderboards = createLabeledButtonSprite(GE_CopyDeck.ScreenTitle_Leaderboards, "gRectangleBtn", handleLeaderboards, string.Empty);
        _btnLeaderboards.s = 1f;
        _btnLeaderboards.label.rz = 0;
        _btnLeaderboards.y = _btnAchievements.y - 50 - _btnAchievements.h;

        if (Screen.width > Screen.height)
        {
            _btnLeaderboards.x = rightBorder - _btnLeaderboards.w2 - 20;
        }

        ScaleTextFitObject(_btnLeaderboards.label, _btnLeaderboards, 0.9f, 0.95f);
        _btnLeaderboards.label.x = _btnLeaderboards.x + _btnLeaderboards.w * 0.1f;

        MGBaseObject _iconLeaderboards = createSprite("gIconLeaderboard");
        _iconLeaderboards.x = _btnLeaderboards.x - _btnLeaderboards.w * 0.35f;
        _iconLeaderboards.y = _btnLeaderboards.y - _iconLeaderboards.h2 * 0.1f;
        _iconLeaderboards.s = 0.9f;
        _iconLeaderboards.transform.SetParent(_btnLeaderboards.transform);

        MGTextField.defaultFont = GE_Assets.instance.currentFont;

        _btnGamesSocial = createButtonSprite("gBtnGameSocial", handleGamesSocialClicked);
        _btnGamesSocial.x = leftBorder + _btnGamesSocial.w + 50;
        _btnGamesSocial.y = bottomBorder + _btnGamesSocial.h + 30;

        _txtLogin = createText(MGGameServices.isReady ? GE_CopyDeck.Logout : GE_CopyDeck.Login, MGTextField.hAlign.center, MGTextField.vAlign.center, GE_Assets.instance.color_UI_beige);
        _txtLogin.x = _btnGamesSocial.x;
        _txtLogin.y = _btnGamesSocial.y - _btnGamesSocial.h2 - _txtLogin.h2;
        _txtLogin.transform.SetParent(_btnGamesSocial.transform);

        _btnGamesSocial.visible = false;

        Transform carPrefab = null;

        carPrefab = Resources.Load<Transform>("cars/" + GE_Assets.instance.carPrefabNames[GE_GameSettings.getMostUsedCar()]);

        if (carPrefab != null)
        {
            GE_PlayerCar car = this.createObj<GE_PlayerCar>(carPrefab);
            setObjectInteraction(car, handleCarClicked, MGUIInteraction.interactionPhase.up, 1.5f);

            GE_InvisCollider _collider = car.gameObject.GetComponent<GE_InvisCollider>();

            Destroy(_collider);

            car.isInUI = true;
            car.x = rightBorder - 180;
            car.y = bottomBorder + 185;
            car.z = -80;
            car.s = 65;
            car.transform.rotation = Quaternion.Euler(new Vector3(5, 225, 5));
            car.basePivot.transform.localPosition = Vector3.zero;

            MGTools.recursiveLayerChange(car.transform, "MGUI");

            int mostUsedCarDistance = GE_GameSettings.getDistanceAllTime(GE_Assets.instance.carDataIDs[GE_GameSettings.getMostUsedCar()]) / 10;
            MGTextField droveText = createText("" + mostUsedCarDistance, MGTextField.hAlign.left, MGTextField.vAlign.center, GE_Assets.instance.color_UI_beige, GE_Assets.instance.englishFont);

            droveText.x = car.x;
            droveText.y = _txtLogin.y;

            // Odometer image
            MGBaseObject odometerIcon = createSprite("gIconOdometer");
            odometerIcon.s = 0.3f;
            odometerIcon.transform.SetParent(droveText.transform);

            odometerIcon.x = droveText.x - odometerIcon.w;
            odometerIcon.y = droveText.y - odometerIcon.h2 / 2 + 2;
            odometerIcon.ly = 0;
            odometerIcon.lrz = 0;
        }

        RefreshSocialItems();
    }

    private void handleCarClicked(MGUIInteraction uii)
    {
        MGMenuSystem.instance.openUIScreen<UI_Screen_LoadingCarSelect>(GE_Assets.instance.carDataIDs[GE_GameSettings.getMostUsedCar()]);
    }

    public override void openScreen()
    {
        base.openScreen();

        RefreshSocialItems();
    }

    public override void closeScreen()
    {
        base.closeScreen();
    }

    public override void refreshLayout()
    {
        base.refreshLayout();



        RefreshSocialItems();
    }

    void ToggleSocialLoginLogout()
    {
        StartCoroutine(WaitThenRefresh());
    }

    void RefreshSocialItems()
    {
        _txtLogin.uText.text = MGGameServices.isReady ? GE_CopyDeck.Logout : GE_CopyDeck.Login;

        _btnAchievements.visible = MGGameServices.isReady;
        _btnLeaderboards.visible = MGGameServices.isReady;
    }

    IEnumerator WaitThenRefresh()
    {
        closeScreen();
        yield return new WaitForSeconds(0.45f);
        openScreen();
    }

    void ShowLeaderboards()
    {
        Debug.Log("Show Leaderboards");
        MGGameServices.ShowLeaderboards();
    }

    void ShowAchievements()
    {
        Debug.Log("Show achievements");
        MGGameServices.ShowAchievemnts();
    }
    void handleLeaderboards(MGUIInteraction uii)
    {
        ShowLeaderboards();
    }
    void handleAchievements(MGUIInteraction uii)
    {
        ShowAchievements();
    }
    void handleGamesSocialClicked(MGUIInteraction uii)
    {
        if (MGGameServices.isReady)
        {
            GE_GameSettings.autoLoginGooglePlay = false;
            Debug.Log("AUTO LOGIN DISABLED");
        }

        ToggleSocialLoginLogout();
        RefreshSocialItems();
    }

    private void CreateStat(string text, string val, Vector3 pos, Vector3 valPos)
    {
        MGTextField _txt = createText(text, MGTextField.hAlign.center, MGTextField.vAlign.center, GE_Assets.instance.color_UI_gold);
        _txt.transform.position = pos;

        MGTextField _val = createText(val, MGTextField.hAlign.center, MGTextField.vAlign.center, GE_Assets.instance.color_UI_beige, GE_Assets.instance.englishFont, 72);
        _val.transform.position = pos + valPos;
        _val.GetComponent<RectTransform>().sizeDelta = Vector2.Scale(_val.GetComponent<RectTransform>().sizeDelta, Vector2.one * 2.5f);
    }

    public override void Update()
    {
        base.Update();
    }
}
#endif
