/*
 * Enums for game-mode selection and the outcome of a share action.
 */
using UnityEngine;


public enum MODESELECTION{
	freeplay,
	drift,
	mingvase,
	checkpoints,
	collection,
	zombie,
	deathBalls,
}

public enum SHARE_RESULT
{
	succeeded,
	failed
}
