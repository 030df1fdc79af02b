/// <summary>
/// Loading outcomes, from still loading to showing update notes or requirements.
/// </summary>
public enum LOAD_RESPONSE {
	_loading,
	proceedNormal,
	showUpdateNotes,
	showUpdateRequirement,
	waitingForInput
};
