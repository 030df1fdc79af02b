/*
 * Plain data holder pairing a duration with a text label.
 */
using UnityEngine;

public class TimeSection {

	public float duration = 0f;
	public string label = string.Empty;
}
