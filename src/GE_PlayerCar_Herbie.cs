/*
 * Car that switches to the alternate gibs when it dies beyond 5000 distance.
 */
using UnityEngine;

public class GE_PlayerCar_Herbie : GE_PlayerCar {
    public override void die()
    {
        useAlternateGibs = (GE_GameEngine.instance.getPlayerDist() > 5000f);
        base.die();
    }
}
