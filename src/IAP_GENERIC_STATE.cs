/// <summary>
/// Generic outcome states for in-app purchases, with none as default zero.
/// </summary>
public enum IAP_GENERIC_STATE
{
	none,
	succeeded,
	restored,
	deferred,
	failed,
}
