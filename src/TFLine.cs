/*
 * Holds one text line's glyphs, vertices, vertex index range, measured width and height, and
 * source string.
 */
using UnityEngine;
using System.Collections.Generic;

public class TFLine
{
    public List<MGBitmapFontCharacter> lineChars = new List<MGBitmapFontCharacter>();
    public List<Vector3> lineVertices = new List<Vector3>();
    public int vIndexStart = 0;
    public int vIndexEnd = 0;
    public float lineWidth = 0;
    public float lineHeight = 0;
    public string lineString = string.Empty;
}
