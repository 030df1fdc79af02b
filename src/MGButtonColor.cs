/*
 * Button that shows its pressed state by recolouring its mesh between two colours instead of
 * swapping sprite frames.
 */
using UnityEngine;

public class MGButtonColor : MGButton
{
    public Color normalColor;
    public Color pressedColor;

    protected MeshFilter mf;

    public MGButtonColor()
    {
       
    }

    public void InitButton(System.Action<MGUIInteraction> callback, Color normalColor, Color pressedColor, string stringVal, int intVal)
    {
        if (mf == null) mf = GetComponent<MeshFilter>();
        this.normalColor = normalColor;
        this.pressedColor = pressedColor;
        // The mesh filter is cached before SetState uses it, and the mesh starts at normalColor
        // before registration.
        SetState(false);
        base.InitButton(callback, stringVal, intVal, 1.0f);
    }

    protected override void SetState(bool pressed)
    {
        MGMeshUtil.setMeshColor(mf, pressed == false ? normalColor : pressedColor);
    }
}
