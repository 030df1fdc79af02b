/// <summary>
/// Text rendering kinds, bitmap string as 0 and uGUI text as 1.
/// </summary>
public enum TFType {
	bitmapString = 0,
	uguitext = 1
}
