/*
 * Builds the base arrangement and then adds a back button; Update only calls the base.
 */
using UnityEngine;

public class UI_Screen_Missions : UI_Screen_Thumbdrift_Base
{
    public UI_Screen_Missions()
    {
    }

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
