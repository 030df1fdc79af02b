/*
 * Holds an achievement's id and Android id; as a string, it yields the Android id.
 */
using UnityEngine;

public class DAchievement
{
	public string id;
	public string androidID;

	public DAchievement ()
	{

	}

	public DAchievement (string id, string androidID)
	{
		this.id = id;
		this.androidID = androidID;
	}

	public static implicit operator string(DAchievement a)
	{
		return a.androidID;
	}
}
