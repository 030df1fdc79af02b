using System.Collections;
using UnityEngine;

/// <summary>
/// One slot of the car-select carousel (UI_Screen_CarSelect). The screen lays the slots out
/// carGap apart under its scroll node, spawns each slot's car into it and, as the carousel
/// scrolls, unloads the cars of slots far from the centre and spawns them again when they come
/// back. The slot remembers where its car stands, which of the screen's car sets hold the car,
/// and whether the car may be unloaded yet.
/// </summary>
public class CarContainer : MonoBehaviour
{
    /// <summary>
    /// The car shown in this slot while it is spawned (isActive); null once unloaded.
    /// </summary>
    public GE_PlayerCar car;
    public bool isActive;

    /// <summary>
    /// The car's place on the carousel: x along the scroll node, z in front of the background.
    /// </summary>
    public float xPos;
    public float zPos;

    /// <summary>
    /// Whether the spawned car was added to the screen's lockedCars or introCars, so that
    /// unloading takes it out of them again.
    /// </summary>
    public bool inLockedCars;
    public bool inIntroCars;

    /// <summary>
    /// False for a short while after a car is spawned far from the centre to be scrolled to
    /// (SetUnloadable), so that the next Update does not unload it before it arrives.
    /// </summary>
    public bool canUnload = true;

    /// <summary>
    /// How long such a car is kept: the length of the carousel's auto-scroll to a car.
    /// </summary>
    private const float _keepWhileScrollingTo = 1f;

    /// <summary>
    /// Index of the slot's car in GE_Assets' car lists.
    /// </summary>
    private int _index;

    public void Init(int index, float x, float z)
    {
        _index = index;
        xPos = x;
        zPos = z;
        car = null;
        isActive = false;
        inLockedCars = false;
        inIntroCars = false;
        canUnload = true;
    }

    /// <summary>
    /// True while the slot's car waits for or plays its unlock reveal; the screen keeps it loaded
    /// until the reveal has fired.
    /// </summary>
    public bool IsInFanfair()
    {
        return car != null && car.fanfareActive;
    }

    /// <summary>
    /// Run by the screen right after it spawns this slot's car out of range to scroll to it.
    /// </summary>
    public IEnumerator SetUnloadable()
    {
        canUnload = false;
        yield return new WaitForSeconds(_keepWhileScrollingTo);
        canUnload = true;
    }

    /// <summary>
    /// Unloads the slot's car: takes it out of the screen's car sets and destroys it with its
    /// carousel icon, which the screen parents to the scroll node and makes anew on each spawn.
    /// </summary>
    public void Destroy()
    {
        if (car != null)
        {
            UI_Screen_CarSelect screen = UI_Screen_CarSelect.instance;
            screen.cars.Remove(car);
            if (inLockedCars)
            {
                screen.lockedCars.Remove(car);
            }
            if (inIntroCars)
            {
                screen.introCars.Remove(car);
            }
            if (car.uiLevelSelectIcon != null)
            {
                car.uiLevelSelectIcon.destruct();
            }
            car.destruct();
        }
        car = null;
        isActive = false;
        inLockedCars = false;
        inIntroCars = false;
    }
}
