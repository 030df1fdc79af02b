/*
 * Shows a non-negative integer as a row of font-glyph sprites. initSequence creates the digit
 * sprites, each placed to the left of the previous one, so index 0 is the units digit. It also
 * computes the largest value that fits and then displays 0. setValue writes digits least
 * significant first, hides unused leading sprites and recomputes the visible width. w and h report
 * that width and height scaled by localScale.
 */
using UnityEngine;
using System.Collections.Generic;

public class MGDigitSequence : MGBaseObject  
{
	public enum digitAlignment{
		left = 0,
		right = 1,
		centre = 2,
	}

    Color _sequenceColor;
    float _digitSpacing;
    float _sequenceWidth;
    float _sequenceHeight;
    float _fullWidth;
	 float _numDigits=1;

    string _font="no_font_set";
    List<MGBaseObject> _digits;
    List<Vector3> _digitBasePositions;
    /// <summary>
    /// Starts at -1 so the initial setValue(0) is not skipped by the unchanged-value check.
    /// </summary>
    int _currentVal = -1;
    int _maxValue = 999;
    public float sequenceWidth
    {
        get { return _sequenceWidth * transform.localScale.x; }
    }
    public float sequenceHeight
    {
        get { return _sequenceHeight * transform.localScale.y; }
    }

    public override float w
    {
        get
        {
            return sequenceWidth;
        }
    }
    public override float h
    {
        get
        {
            return sequenceHeight;
        }
    }
    public override float w2
    {
        get
        {
            return sequenceWidth * 0.5f;
        }
    }
    public override float h2
    {
        get
        {
            return sequenceHeight * 0.5f;
        }
    }
    public float fullWidth
    {
        get { return _fullWidth; }
    }

    /// <summary>
    /// Clamps to 0..9 before mapping to the number-row keycode used to look up glyphs; for example,
    /// 12 becomes Alpha9.
    /// </summary>
    public KeyCode intToKeycode(int inInt)
    {
        if (inInt < 0) inInt = 0;
        if (inInt > 9) inInt = 9;
        switch (inInt)
        {
            case 0: return KeyCode.Alpha0;
            case 1: return KeyCode.Alpha1;
            case 2: return KeyCode.Alpha2;
            case 3: return KeyCode.Alpha3;
            case 4: return KeyCode.Alpha4;
            case 5: return KeyCode.Alpha5;
            case 6: return KeyCode.Alpha6;
            case 7: return KeyCode.Alpha7;
            case 8: return KeyCode.Alpha8;
            case 9: return KeyCode.Alpha9;
           
        }
        return KeyCode.Alpha0;
    }

    public void initSequence(int numDigits, string inFont, int defaultVal, float inDigitSpacing, digitAlignment inDigitAlignment, Color inColor)
    {       
        _sequenceColor = inColor;
        _numDigits = numDigits;
        _digits = new List<MGBaseObject>();
        _digitBasePositions = new List<Vector3>();

        _font = inFont;
        _digitSpacing = inDigitSpacing;

        // Computes 10^numDigits - 1. For 3 digits, 1 becomes 10, then 100, then 1000, minus 1
        // gives 999. The loop is capped at 100 passes.
        _maxValue = 1;
        int countdown = numDigits;

        int infiniteLoopProtect = 0;
        while (countdown > 0)
        {
            _maxValue = _maxValue * 10;
            countdown--;
            infiniteLoopProtect++;
            if (infiniteLoopProtect > 100) break;
        }
        _maxValue = _maxValue - 1;

        for (int a = 0; a < _numDigits; a++)
        {            
            // Every digit starts as the '0' glyph in the requested font.
            MGFontCharacterSprite fcs = _parentSystem.createFontCharacterFromKeycode((int)KeyCode.Alpha0, inFont);
            fcs.transform.parent = transform;
            fcs.LPZ();
            MGMeshUtil.setMeshColor(fcs, inColor);
            if (fcs.h > _sequenceHeight)
            {
                _sequenceHeight = fcs.h;
            }

            if (_digits.Count > 0)
            {
                // Each new digit sits left of the previous one by that digit's width plus spacing.
                fcs.lx = _digits[_digits.Count - 1].lx - _digits[_digits.Count - 1].w - inDigitSpacing;
            }

            _digitBasePositions.Add(fcs.transform.localPosition);
            // _sequenceWidth includes one spacing per digit; _fullWidth sums glyph widths only.
            _sequenceWidth += fcs.w + inDigitSpacing;
            _fullWidth += fcs.w;
            _digits.Add(fcs);
        }

        setValue(0);
    }

    /// <summary>
    /// Skips the mesh updates when the colour is unchanged.
    /// </summary>
    public void setColor(Color inColor)
    {
        if (_sequenceColor == inColor)
            return;

        for (int a = 0; a < _digits.Count; a++)
        {
            MGMeshUtil.setMeshColor(_digits[a], inColor);
        }

        _sequenceColor = inColor;
	}

    public void setValue(int inValue)
    {
        if (_currentVal == inValue)
            return;
        _currentVal = inValue;

        // Only the display is clamped; for example, 1234 on 3 digits shows 999.
        if (inValue > _maxValue)
        {
            Debug.Log("### WARNING: max value exceeded on number display: " + name + " (" + inValue + ")");
            inValue = _maxValue;
        }
        int digit = 0;
        int digitValue = inValue;
        _sequenceWidth = 0;    
        digit = 0;

        if (inValue != 0)
        {     
            // Peels digits with %10 and /10. For 407, digit 0 gets '7', digit 1 gets '0' and digit
            // 2 gets '4', and each adds its width plus spacing.
            while (digitValue > 0)
            {
                 int digitR =  digitValue % 10 ; // algorithm to get the digit at the digit place
                 digitValue = digitValue / 10; 
                       
                _digits[digit].visible =  true;
                _sequenceWidth += _digits[digit].w + _digitSpacing;                
                _digits[digit].swapFontCharacterByKeycode((int)intToKeycode(digitR), _font);
                digit++;
                // Stops once every digit sprite has been written.
                if(digit>_numDigits-1)break;
            }
		}else{
	     // The loop never runs for 0, so a single '0' is shown on the units digit.
	     _digits[0].visible =  true; 
	     _sequenceWidth = _digits[0].w + _digitSpacing;
		// If the value is 0 the a 0 will appear on the First(0) Digit!
                  _digits[digit].swapFontCharacterByKeycode((int) KeyCode.Alpha0, _font);
                  digit=1;
		}


            // Hides the unused leading digits; for example, 7 on 3 digits shows one sprite. A
            // negative value skips the loop, so every digit is hidden.
            for (int a = digit; a < _digits.Count; a++)
            {
                _digits[a].visible = false;
            }
    }
}
