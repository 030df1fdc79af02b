/*
 * Shows only a tap-to-continue sprite, 50 units above the bottom border, without calling the base
 * arrangement. Any release opens the game-over screen with the "didShare" input and returns the
 * base handler's result.
 */
using UnityEngine;
public class UI_Screen_DidShare : UI_Screen_Thumbdrift_Base
{
    private MGTextField _tsfxLabel;

    protected override void createScreenArrangement()
    {
        MGBaseObject tapToContinue = createSprite("gTapToContinue");
        tapToContinue.y = bottomBorder + (tapToContinue.h2) + 50;
    }

    public override bool handleUp(int tID, Vector3 tPosition)
    {
        bool result = base.handleUp(tID, tPosition);

        MGMenuSystem.instance.openUIScreen<UI_Screen_Gameover>("didShare");

        return result;
    }

    public override void Update()
    {
        base.Update();
    }

}
