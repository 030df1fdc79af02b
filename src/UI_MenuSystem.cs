/*
 * Sets up the UI camera for the menu system and logs each screen opening to analytics before
 * handing off to the base class. init moves the camera back along z, sizes its orthographic view
 * through recalculateOrtho, then pins z at -750. Update picks the camera's clear mode each frame,
 * depending on whether a game engine instance exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_MenuSystem : MGMenuSystem {

    public Canvas canvas;
    public override void init()
    {
        base.init();
        if (enabled == false)
        {
            return;
        }

        if (_uiCamera != null)
        {
            _uiCamera.transform.position = new Vector3(0, 0, -_uiCamera.farClipPlane * 0.5f);
            recalculateOrtho();
        }
        else
        {
            Debug.LogWarning("UISystem can't find a camera");
        }
        
        // Runs only when a camera was found.
        if (_uiCamera != null)
        {
            _uiCamera.transform.position = new Vector3(0, 0, -750);
        }

    }
    public void recalculateOrtho()
    {
        // 768 is the orthographic half-height. In landscape it shrinks by height/width, so
        // 1920x1080 gives 768 * 0.5625 = 432; portrait keeps 768.
        uiCam.orthographicSize = 768;
        if (Screen.width > Screen.height)
        {
            float ratio = ((float)Screen.height / (float)Screen.width);
            uiCam.orthographicSize *= ratio;
        }
    }
    public override void openUIScreen<T>(string customInputVal = "")
    {
        GE_Analytics.MenuNav(typeof(T).ToString());
        base.openUIScreen<T>(customInputVal);
    }
    public override void Update()
    {
        if (enabled == false)
        {
            return;
        }
        // With a game engine present, the camera clears only depth so the game view shows
        // underneath; otherwise it paints a solid background.
        if (_uiCamera != null && GE_GameEngine.instance != null)
        {
            _uiCamera.clearFlags = CameraClearFlags.Depth;
        }
        else if (_uiCamera != null)
        {
            _uiCamera.clearFlags = CameraClearFlags.SolidColor;
        }
        base.Update();
    }
}
