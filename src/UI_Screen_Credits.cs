/*
 * Builds the shared base layout plus a back button, and Update only defers to the base class.
 */
using UnityEngine;

public class UI_Screen_Credits : UI_Screen_Thumbdrift_Base
{
    protected override void createScreenArrangement()
    {
        base.createScreenArrangement();
        createBackBtn(false);
    }

    public override void Update()
    {
        base.Update();
    }
}
