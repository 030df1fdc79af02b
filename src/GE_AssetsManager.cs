/*
 * Holds inspector-edited car recolour data. Each swatch stores a primary and a secondary hue plus
 * saturation and value offsets, and can turn them into RGB preview colours. GE_CarRecolors keeps a
 * list of swatches with two reference colours and tolerances. Applying a swatch by index copies
 * the reference colours, tolerances and the chosen swatch's six numbers into named shader
 * properties on a material.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GE_CarColorSwatch
{
    [Range(0.0f, 1.0f)]
    public float
        hue= 0f;
    /// <summary>
    /// Saturation and value are offsets from 1, so 0 means full and -1 means zero when converted
    /// below.
    /// </summary>
    [Range(-1.0f, 1.0f)]
    public float
		saturation = 0f;
    [Range(-1.0f, 1.0f)]
    public float
		valencey = 0f;


	[Space(10)]
	//Secondary
	[Range(0.0f, 1.0f)]
	public float hue2 = 0f;
	[Range(-1.0f, 1.0f)]
	public float saturation2 = 0f;
	[Range(-1.0f, 1.0f)]
	public float valencey2 = 0f;

    public Color GetSwatchColor1(){
        Vector3 HSV = new Vector3 (hue, 1+saturation, 1+valencey);
        return HsvToRgb (HSV);
    }

	public Color GetSwatchColor2(){
		Vector3 HSV = new Vector3 (hue2, 1+saturation2, 1+valencey2);
		return HsvToRgb (HSV);
	}


    /// <summary>
    /// H = hue times 6 picks one of six sectors, and its fractional part drives X and Y. For
    /// example, hue 0.5 with full saturation and value gives H = 3, C = 0 and X = 1, and the
    /// sector-3 branch returns (0, 1, 1).
    /// </summary>
    Color HsvToRgb(Vector3 HSV){
        float H = HSV.x * 6;
        float C = HSV.z * (1 - HSV.y);
        float X = HSV.z * (1 - HSV.y * (H - Mathf.Floor(H)));
		float Y = HSV.z * (1 - HSV.y * (1 - (H - Mathf.Floor(H))));
        Vector3 hue;
        if (H < 1) {
            hue = new Vector3 (HSV.z, Y, C);
        } else if (H < 2) {
            hue = new Vector3 (X, HSV.z, C);
        } else if (H < 3) {
            hue = new Vector3 (C, HSV.z, Y);
        } else if (H < 4) {
            hue = new Vector3 (C, X, HSV.z);
        } else if (H < 5) {
            hue = new Vector3 (Y, C, HSV.z);
        } else {
            hue = new Vector3 (HSV.z, C, X);
        }

        return new Color (hue.x, hue.y, hue.z);
    }
}

[Serializable]
public class GE_CarRecolors
{
	//Primary
	public Color refColor= Color.clear;
	[Range(0.0f, 1.0f)]
	public float tolerance = 0.01f;
	public float bwTolerance = 0.01f;

	//Secondary
	public Color refColor2= Color.clear;
	[Range(0.0f, 1.0f)]
	public float tolerance2 = 0.01f;
	public float bwTolerance2 = 0.01f;

	public List<GE_CarColorSwatch> recolors;

	public int recolorsCount{
		get{ return recolors.Count; }
	}

	/// <summary>
	/// Indexes outside the list give black rather than throwing.
	/// </summary>
	public Color GetSwatchColor1(int index){
		if (index < 0 || index >= recolorsCount) {
			return Color.black;
		}
		return recolors [index].GetSwatchColor1 ();
	}

	public Color GetSwatchColor2(int index){
		if (index < 0 || index >= recolorsCount) {
			return Color.black;
		}
		return recolors [index].GetSwatchColor2 ();
	}

	/// <summary>
	/// Out-of-range indexes leave the material untouched.
	/// </summary>
	public void SetPropertiesToMaterial(int index, Material m){
		if (index < 0 || index >= recolorsCount) {
			return;
		}
		SetPropertiesToMaterial (recolors [index], m);
	}

    /// <summary>
    /// Each primary and secondary setting goes to its own property, so the shader gets both sets in
    /// one call; a null material is only logged.
    /// </summary>
    private void SetPropertiesToMaterial(GE_CarColorSwatch recolor, Material m)
    {
        if (m == null)
        {
            Debug.LogError("Car material is null. Cannot recolor");
            return;
        }

        m.SetColor("_Sample", refColor);
        m.SetFloat("_Tolerance", tolerance);
        m.SetFloat("_BWTolerance", bwTolerance);
        m.SetFloat("_Hue", recolor.hue);
        m.SetFloat("_Sat", recolor.saturation);
        m.SetFloat("_Val", recolor.valencey);

		m.SetColor("_Sample2", refColor2);
		m.SetFloat("_Tolerance2", tolerance2);
		m.SetFloat("_BWTolerance2", bwTolerance2);
		m.SetFloat("_Hue2", recolor.hue2);
		m.SetFloat("_Sat2", recolor.saturation2);
		m.SetFloat("_Val2", recolor.valencey2);
    }
}
