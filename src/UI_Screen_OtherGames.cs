/*
 * Screen that keeps the base arrangement and adds a back button.
 */
using UnityEngine;


public class UI_Screen_OtherGames : UI_Screen_Thumbdrift_Base
{
	public UI_Screen_OtherGames(): base(){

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
