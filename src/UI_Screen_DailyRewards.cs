/*
 * Builds the daily-rewards screen: a headline, five reward rows stacked downward, and then either
 * an onward button or a back button. While building, it reads the days since last played before
 * storing a fresh check-in, and it sets the main object's check-in update flag. Each row lights in
 * gold once daysSinceLastPlayed reaches that row's threshold. _yStack carries the next row's top
 * edge from one addDayRow call to the next. The onward button appears only when the main menu has
 * not been visited yet, and it leads there.
 */
using UnityEngine;

public class UI_Screen_DailyRewards : UI_Screen_Thumbdrift_Base
{
    /// <summary>
    /// Y of the next row's top edge, lowered by addDayRow after each row.
    /// </summary>
    private float _yStack;

    protected override void createScreenArrangement()
    {
        base.createScreenArrangement();

        MGTextField bookText = createText("Come back each day for rewards!", MGTextField.hAlign.center,
            MGTextField.vAlign.center, null, null, 42, rightBorder);
        bookText.y = topBorder - 250;
        // The first row starts 175 units below the bottom of the headline, which is its center
        // minus h2.
        _yStack = bookText.y - bookText.h2 - 175;

        // days since last played
        int daysSinceLastPlayed = GE_GameSettings.GetDaysSinceLastPlayed();

        // store checkin
        GE_GameSettings.updateDailyRewardsCheckin();

        // set update trigger to go
        GE_Main.instance.checkinUpdateSequenceEnabled = true;

        // add text lines
        addDayRow(GE_CopyDeck.DailyRewardsDay1Title, GE_CopyDeck.DailyRewardsDay1Copy,
            GE_GameSettings.dailyRewardDay2, daysSinceLastPlayed >= 2);
        // Row N shows dailyRewardDay(N+1) and lights when daysSinceLastPlayed >= N+1; with a value
        // of 3 the first two rows light and the other three stay grey.
        addDayRow(GE_CopyDeck.DailyRewardsDay2Title, GE_CopyDeck.DailyRewardsDay2Copy,
            GE_GameSettings.dailyRewardDay3, daysSinceLastPlayed >= 3);
        addDayRow(GE_CopyDeck.DailyRewardsDay3Title, GE_CopyDeck.DailyRewardsDay3Copy,
            GE_GameSettings.dailyRewardDay4, daysSinceLastPlayed >= 4);
        addDayRow(GE_CopyDeck.DailyRewardsDay4Title, GE_CopyDeck.DailyRewardsDay4Copy,
            GE_GameSettings.dailyRewardDay5, daysSinceLastPlayed >= 5);
        addDayRow(GE_CopyDeck.DailyRewardsDay5Title, GE_CopyDeck.DailyRewardsDay5Copy,
            GE_GameSettings.dailyRewardDay6, daysSinceLastPlayed >= 6);

        // Add back button if
        if (!GE_Main.instance.hasVisitedMainMenu)
        {
            MGTextField onwardText = createText("COOL! ONWARD!", MGTextField.hAlign.center, MGTextField.vAlign.center,
                Color.white, GE_Assets.instance.currentFont, 0, 0f);
            onwardText.rz = 0;
            // Puts the onward text's center half its height plus 100 above the bottom border.
            onwardText.y = bottomBorder + (onwardText.h2) + 100;
            setObjectInteraction(onwardText, handleOnward, MGUIInteraction.interactionPhase.up, 3f);
        }
        else
        {
            createBackBtn(false);
        }
    }

    private void handleOnward(MGUIInteraction uii)
    {
        // Only the main menu is reachable from here; the interaction argument is not read.
        MGMenuSystem.instance.openUIScreen<UI_Screen_MainMenu>();
    }

    /// <summary>
    /// Adds one row at the current _yStack: a slam background tinted by lit, the title and
    /// description on the left, the coin amount and icon on the right. It then moves _yStack down
    /// by the background height plus 6, so each call depends on the previous one.
    /// </summary>
    private void addDayRow(string dayTitleCopy, string descCopy, int numCoins, bool lit)
    {
        // default color for grey rect
        Color greyRectColor = GE_Assets.instance.color_UI_darkGrey;
        Color darkTextColor = Color.white;
        Color coinTextColor = Color.white;
        Color titleColor = GE_Assets.instance.color_UI_gold;

        // Lit rows use a gold background with black title, copy and coin text; unlit rows keep
        // dark grey with a gold title and white text.
        if (lit)
        {
            darkTextColor = Color.black;
            coinTextColor = Color.black;
            titleColor = Color.black;
            greyRectColor = GE_Assets.instance.color_UI_gold;
        }

        // add bg rectangle
        int titleFontSize = 30;
        int copyFontSize = 30;

        // add bg box
        MGBaseObject bg = addHorizontalSlamItem("gDailyRow", new Vector3(0, _yStack, 0), -1, 1, false);

        MGMeshUtil.setMeshColor(bg, greyRectColor);

        // title from left
        MGTextField dayTitle = createText(dayTitleCopy, MGTextField.hAlign.left, MGTextField.vAlign.center, titleColor,
            null, titleFontSize);
        dayTitle.x = leftBorder + 80;
        dayTitle.y = _yStack - dayTitle.h2 - 20;
        dayTitle.z -= 50;


        // desc from left, two line contained
        MGTextField desc = createText(descCopy, MGTextField.hAlign.left, MGTextField.vAlign.center, darkTextColor, null,
            copyFontSize);
        desc.x = leftBorder + 80;
        // The description sits directly under the title: the title center, minus half the title
        // height, minus half its own height.
        desc.y = dayTitle.y - dayTitle.h2 - (desc.h2);
        desc.z -= 50;


        // num coins
        MGTextField numCoinsText = createText(numCoins.ToString(), MGTextField.hAlign.center, MGTextField.vAlign.center,
            coinTextColor, GE_Assets.instance.englishFont, 60);
        numCoinsText.x = rightBorder - numCoinsText.w2 - 80;
        // The coin amount follows the slant vector at the right border, shifted 15 down, so it
        // lines up with the tilted row.
        numCoinsText.y = _yStack + (slantForward * rightBorder).y - 15;
        numCoinsText.z -= 50;


        // coin icon
        MGBaseObject coinIcon = createSprite("gCoinIcon");
        coinIcon.setCurrentFrame(1);
        coinIcon.s = 0.45f;
        coinIcon.x = numCoinsText.x - numCoinsText.w2 - coinIcon.w2 - 20;
        // The icon's y is tied to the title, 80 above it, while its x is tied to the coin text.
        coinIcon.y = dayTitle.y + 80;

        _yStack -= bg.h + 6;
    }

    public override void Update()
    {
        base.Update();
    }
}
