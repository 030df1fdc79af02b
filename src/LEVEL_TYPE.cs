/// <summary>
/// Level themes, where __last equals 7, the count of preceding members.
/// </summary>
public enum LEVEL_TYPE {
	gymkhana,
	forest,
	city,
	ice,
	desert,
	retro,
	tutorial,
	__last,
};
