/*
 * Exposes one shared static sheet object per data set (cars, tracks, copy, leaderboard,
 * achievements, quotes, share text), each created when Data is first used.
 */
using UnityEngine;
using DataTypes;

public class Data
{
	public static SheetCars Cars = new SheetCars();
	public static SheetTracks Tracks = new SheetTracks();
	public static SheetCopy copy = new SheetCopy();
	public static SheetLeaderboard leaderboard = new SheetLeaderboard();
	public static SheetAchievement achievement = new SheetAchievement();
	public static SheetQuote quote = new SheetQuote();
	public static SheetShareText shareText = new SheetShareText();
}
