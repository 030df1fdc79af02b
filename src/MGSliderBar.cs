/*
 * Horizontal slider made of a base sprite, a draggable handle and an optional label. The position
 * is kept as a 0..1 fraction that val maps into min..max. change() moves the handle to a touch,
 * clamps it inside the padded base, recomputes the fraction, notifies changeCallback and refreshes
 * the label. Setting val positions the handle from a value instead. save() stores val under
 * saveKey and notifies saveCallback.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Replacement label text for values in the half-open range from overrideValMin up to, but not
/// including, overrideValMax.
/// </summary>
public class LabelOverride
{
    public float overrideValMin;
    public float overrideValMax;
    public string overrideLabel;
}

public class MGSliderBar : MGBaseObject
{
    public bool isHandleDown;
    public System.Action<MGSliderBar, float> changeCallback;
    public System.Action<MGSliderBar, float> saveCallback;  // if setting is saved
    public string saveKey = string.Empty;

    public MGTextField sliderLabel;
    public MGBaseObject sliderBase;
    public MGBaseObject sliderHandle;

    public string labelString = string.Empty;
    public float valDisplaymultiple = 1.0f;	// sometimes you don't want 0 - 1 val, you might want 0 - 100
    public bool useRoundedDisplay = false;
    public bool useMappedLabelOverrides = false;
    public List<LabelOverride> labelOverrides = new List<LabelOverride>();

    public float min = 0f;
    public float max = 1f;
    public float sliderHandleEdgePadding;

    float _valNormal;

    public MGSliderBar()
    {
    }

    public override void init()
    {
        base.init();
    }

    /// <summary>
    /// Turns on override lookup. Overrides are tested in insertion order, and the first match wins.
    /// </summary>
    public void addLabelOverride(float valMin, float valMax, string inLabelOverride)
    {
        useMappedLabelOverrides = true;
        LabelOverride newOverride = new LabelOverride();
        newOverride.overrideValMin = valMin;
        newOverride.overrideValMax = valMax;
        newOverride.overrideLabel = inLabelOverride;
        labelOverrides.Add(newOverride);
    }

    public override float w
    {
        get
        {
            if (sliderLabel != null)
            {
                if (sliderLabel.w > sliderBase.w)
                {
                    return (sliderLabel.x + sliderLabel.w2) - (sliderBase.x + sliderBase.w2);
                }
            }// else label smaller than slider
             // else take the width of the bar
            return sliderBase.w;
        }
    }

    public override float h
    {
        get
        {
            if (sliderLabel != null)
            {
                // Height spans from the bottom of the base to the top of the label.
                return (sliderLabel.y + sliderLabel.h2) - (sliderBase.y - sliderBase.h2);
            }

            // else take the height of the bar
            return sliderBase.h;
        }
    }

    public float val
    {
        get
        {
            // For example, with min 0, max 100 and a fraction of 0.25, val is 25.
            return min + (_valNormal * (max - min));
        }
        set
        {
            // Values at or below min give fraction 0; with min 10 and max 20, setting 15 gives
            // 0.5.
            if ((value - min) > 0)
            {
                _valNormal = (value - min) / (max - min);
            }
            else
            {
                _valNormal = 0;
            }

            if (sliderHandle != null)
            {
                // The handle's left edge goes to the base's left edge plus the fraction of the
                // travel (base width minus handle width). So 0 is flush left and 1 is flush right.
                sliderHandle.x = (-sliderBase.w2) + (_valNormal * (sliderBase.w - sliderHandle.w)) + sliderHandle.w2;
            }

            if (sliderLabel != null)
                sliderLabel.setString(labelString + ": " + getValDisplay(val));
        }
    }

    /// <summary>
    /// Override text wins over the numeric display. Otherwise the value is scaled by
    /// valDisplaymultiple and shown rounded or to two decimals: 0.456 with a multiple of 100 gives
    /// "46" or "45.60".
    /// </summary>
    public string getValDisplay(float inBaseVal)
    {
        if (useMappedLabelOverrides)
        {
            foreach (LabelOverride lo in labelOverrides)
            {
                if (inBaseVal >= lo.overrideValMin && inBaseVal < lo.overrideValMax)
                {
                    return lo.overrideLabel;
                }
            }
        }
        if (useRoundedDisplay)
        {
            return Mathf.Round(inBaseVal * valDisplaymultiple).ToString();
        }
        return string.Format("{0:N2}", inBaseVal * valDisplaymultiple);
    }

    public void updateLabelDisplay()
    {
   		 if (sliderLabel != null)
            sliderLabel.setString(labelString + ": " + string.Format("{0:N2}", getValDisplay(val)));
    }

    public float change(Vector3 tPosition)
    {
        // Moves the handle to the touch in world space, then reprojects its local x onto the
        // base's right axis.
        sliderHandle.x = tPosition.x;
        sliderHandle.y = tPosition.y;

        // x position in local unitys
        float hx = sliderHandle.lx;

        sliderHandle.transform.localPosition = new Vector3((sliderBase.transform.right * hx).x, (sliderBase.transform.right * hx).y, sliderHandle.transform.localPosition.z);

        // Keeps the handle inside the base minus the edge padding on each side.
        if (hx > sliderBase.w2 - sliderHandleEdgePadding)
        { 
            hx = sliderBase.w2 - sliderHandleEdgePadding;
        }
        if (hx < -sliderBase.w2 + sliderHandleEdgePadding)
            hx = -sliderBase.w2 + sliderHandleEdgePadding;

        sliderHandle.lx = hx;
        sliderHandle.ly = 0;

        float ss0 = -sliderBase.w2 + sliderHandleEdgePadding;
        float ss1 = sliderBase.w2 - sliderHandleEdgePadding;

        // Fraction across the padded travel. With w2 of 50 and padding of 10, the travel runs from
        // -40 to 40, so hx = 0 gives 0.5.
        _valNormal = (sliderHandle.lx - ss0) / (ss1 - ss0);
        if (_valNormal < 0) _valNormal = 0;
        if (_valNormal > 1) _valNormal = 1;

        if (changeCallback != null) changeCallback(this, val);

        if (sliderLabel != null)
        sliderLabel.setString(labelString + ": " + string.Format("{0:N2}", getValDisplay(val)));

        return val;
    }

    public void save()
    {
        // Storage is written only when a key is set, but saveCallback runs either way.
        if (saveKey != string.Empty)
        {
            MGLocalStorage.setFloat(saveKey, val);
        }
        if (saveCallback != null) saveCallback(this, val);
    }
}
