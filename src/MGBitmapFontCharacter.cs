/*
 * One glyph of a bitmap font: sprite data plus the spacing values the font description gives for
 * that character.
 */
using UnityEngine;

public class MGBitmapFontCharacter : MGSpriteData
{
    public float xOffset;
    public float yOffset;
    public float lineHeight;
    public float xAdvance;
    public int keyCode;

    /// <summary>
    /// Fills the shared sprite fields from one char element; fw, fh, fx and fy stay 0, so render
    /// data gets no trim shift, and the loader sets lineHeight afterwards.
    /// </summary>
    public void initCharacterData(string inSpriteName, int inW, int inH, int inOX, int inOY, int inXoffset, int inYoffset, int inXAdvance, int inKeyCode)
    {
        w = inW;
        h = inH;
        ox = inOX;
        oy = inOY;
        xOffset = inXoffset;
        yOffset = inYoffset;
        xAdvance = inXAdvance;
        spriteName = inSpriteName;
        keyCode = inKeyCode;
        totalFrames = 1;
    }
}
