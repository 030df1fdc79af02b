/*
 * Holds a fixed, built-in table of 120 share-message rows and exposes it three ways: by position
 * through the int indexer and the named properties, by id through a string indexer that scans the
 * rows in order, and as a sequence through IEnumerable. Each row is built from an id, a message
 * string and an eShareType, and no code here changes the rows after construction. Every accessor
 * reads the same array in the same order. The named properties hard-code positions, so the row
 * order in _rows is a contract: inserting, removing or reordering a row moves every later property
 * onto a different message.
 */
using System.Collections;
using System;
using DataTypes;

namespace DataTypes
{
	/// <summary>
	/// Implements only the non-generic IEnumerable, so a foreach over a sheet yields object values;
	/// a loop declared with a ShareText variable relies on the implicit cast foreach inserts, and
	/// nothing else can come out of it because every element is a ShareText.
	/// </summary>
	public class SheetShareText : IEnumerable
	{
		/// <summary>
		/// Fixed timestamp value; nothing in this class reads it.
		/// </summary>
		public DateTime updated = new DateTime(2017, 3, 29, 1, 19, 50);
		/// <summary>
		/// Column headings that line up, in order, with the three constructor arguments of each row
		/// below; no lookup in this class uses them.
		/// </summary>
		public string[] labels = new string[] { "id", "string shareString", "eNum shareType" };

		/// <summary>
		/// Rows with the same id prefix sit in contiguous runs: std at 0-36, good at 37-41, crap at
		/// 42-52, the car-specific runs at 53-118, and the empty sentinel last at 119. A row's type
		/// comes only from its third argument, never from its id, so grouping rows by id prefix and
		/// filtering them by eShareType can give different sets. Message text is handed back
		/// exactly as stored; nothing in this class replaces the ^, * or ~ characters inside it.
		/// </summary>
		private ShareText[] _rows = new ShareText[]
		{
			new ShareText("std1", "Nice * to #thumbdrift with @ZentaTix's latest game ~", ShareText.eShareType.Standard),
			new ShareText("std2", "My insurance won't cover this crash #thumbdrift help me @ZentaTix ~", ShareText.eShareType.Standard),
			new ShareText("std3", "I just scored ^ in #thumbdrift by @ZentaTix ~", ShareText.eShareType.Standard),
			new ShareText("std4", "I drove it like I stole it in #thumbdrift by @ZentaTix ~", ShareText.eShareType.Standard),
			new ShareText("std5", "I felt the need for speed in #thumbdrift by @ZentaTix ~", ShareText.eShareType.Standard),
			new ShareText("std6", "Drifting is fun with #thumbdrift by @ZentaTix ~", ShareText.eShareType.Standard),
			new ShareText("std7", "Can you beat my epic #thumbdrift score of ^? @ZentaTix ~", ShareText.eShareType.Standard),
			new ShareText("std8", "I came. I drifted. I crashed! Play #thumbdrift by @ZentaTix ~", ShareText.eShareType.Standard),
			new ShareText("std9", "I drift therefore I am. Play #thumbdrift by @ZentaTix ~", ShareText.eShareType.Standard),
			new ShareText("std10", "Just scored ^ in #thumbdrift by @ZentaTix. Can you beat me? ~", ShareText.eShareType.Standard),
			new ShareText("std11", "I am a Drift ninja with a score of ^ in #thumbdrift by @ZentaTix ~", ShareText.eShareType.Standard),
			new ShareText("std12", "I drifted ^ before a small fender bender. It’s just a scratch. #thumbdrift by @ZentaTix", ShareText.eShareType.Standard),
			new ShareText("std13", "I drifted ^ before a small fender bender. That'll buff right out. #thumbdrift by @ZentaTix", ShareText.eShareType.Standard),
			new ShareText("std14", "I drifted ^ before using a barrier as my brakes. #thumbdrift by @ZentaTix ~", ShareText.eShareType.Standard),
			new ShareText("std15", "I drifted ^ before a corner came out of nowhere! #thumbdrift by @ZentaTix ~", ShareText.eShareType.Standard),
			new ShareText("std16", "I think, therefore I #thumbdrift by @ZentaTix ~", ShareText.eShareType.Standard),
			new ShareText("std17", "I burned a bunch of rubber in #thumbdrift by @ZentaTix ~", ShareText.eShareType.Standard),
			new ShareText("std18", "Think you're better at drifting than me? PROVE IT with #thumbdrift by @ZentaTix", ShareText.eShareType.Standard),
			new ShareText("std19", "I just left the sickest skidmarks in #thumbdrift by @ZentaTix ~", ShareText.eShareType.Standard),
			new ShareText("std20", "I've got a sore thumb thanks to #thumbdrift by @ZentaTix ~", ShareText.eShareType.Standard),
			new ShareText("std21", "I love to get sideways with #thumbdrift by @ZentaTix ~", ShareText.eShareType.Standard),
			new ShareText("std22", "I think I may be addicted to #thumbdrift by @ZentaTix. Someone help! ~", ShareText.eShareType.Standard),
			new ShareText("std23", "Stunt driving with one finger has never been easier, thanks to #thumbdrift by @ZentaTix", ShareText.eShareType.Standard),
			new ShareText("std24", "I could have kept drifting if it wasn't for that meddling wall in #thumbdrift by @ZentaTix", ShareText.eShareType.Standard),
			new ShareText("std25", "My tires didn't stand a chance in #thumbdrift by @ZentaTix ~", ShareText.eShareType.Standard),
			new ShareText("std26", "If you like hard games or cars play #thumbdrift by @zentatix ~", ShareText.eShareType.Standard),
			new ShareText("std27", "I scored ^ in #thumbdrift by @zentatix but trust me that wasn't easy. ~", ShareText.eShareType.Standard),
			new ShareText("std28", "Never thought drifting would be this easy! Play #thumbdrift by @zentatix now! ", ShareText.eShareType.Standard),
			new ShareText("std29", "Check out my score on #thumbdrift by @zentatix ~", ShareText.eShareType.Standard),
			new ShareText("std30", "The struggle for a highscore is real in #thumbdrift by @zentatix ~", ShareText.eShareType.Standard),
			new ShareText("std31", "I scored ^ in #thumbdrift by @zentatix and now need to lie down. ~", ShareText.eShareType.Standard),
			new ShareText("std32", "Download #thumbdrift at  and try to beat my score of ^", ShareText.eShareType.Standard),
			new ShareText("std33", "I blew my tire budget on one session in #thumbdrift by @ZentaTix ~", ShareText.eShareType.Standard),
			new ShareText("std34", "I thought my #thumbdrift score of ^ was good until I saw the leaderboard @ZentaTix ", ShareText.eShareType.Standard),
			new ShareText("std35", "If you can beat my #thumbdrift score of ^ I'll cry! @ZentaTix ~", ShareText.eShareType.Standard),
			new ShareText("std36", "My thumb hurts! Thanks #thumbdrift @ZentaTix ~", ShareText.eShareType.Standard),
			new ShareText("std37", "You want the drift? You can't handle the drift! #thumbdruft by ZentaTix ~", ShareText.eShareType.NULL),
			new ShareText("good1", "I scored ^ and made it look easy in #thumbdrift by @ZentaTix ~", ShareText.eShareType.Standard),
			new ShareText("good2", "Anyone else as awesome at #thumbdrift as I am? @ZentaTix ~", ShareText.eShareType.Standard),
			new ShareText("good3", "Check my #thumbdrift score and bow down before me! @ZentaTix ~", ShareText.eShareType.Standard),
			new ShareText("good4", "I am a Drift God with a score of ^ in #thumbdrift by @ZentaTix ~", ShareText.eShareType.Standard),
			new ShareText("good5", "I PWNED #thumbdrift with my highscore of ^ can you? @ZentaTix ~", ShareText.eShareType.Standard),
			new ShareText("crap1", "I just played #thumbdrift by @ZentaTix & got the terrible score of ^. This game is hard!", ShareText.eShareType.Crap),
			new ShareText("crap2", "I just rage quit #thumbdrift by @ZentaTix as it's too hard. My terrible score of ^ is all I have to show.", ShareText.eShareType.Crap),
			new ShareText("crap3", "I hate #thumbdrift by @ZentaTix & my bad score of ^ ~", ShareText.eShareType.Crap),
			new ShareText("crap4", "Is everyone else as bad at #thumbdrift by @zentatix or is it just me? ~", ShareText.eShareType.Crap),
			new ShareText("crap5", "It's official I suck at #thumbdrift My score of ^ proves it. @zentatix ~", ShareText.eShareType.Crap),
			new ShareText("crap6", "#thumbdrift is sooooooooo hard! but I love it @zentatix ~", ShareText.eShareType.Crap),
			new ShareText("crap7", "My drifting licence has been revoked in #thumbdrift by @zentatix ~", ShareText.eShareType.Crap),
			new ShareText("crap8", "My terrible score of ^ is all I have to show after playing #thumbdrift by @zentatix", ShareText.eShareType.Crap),
			new ShareText("crap9", "I played #thumbdrift & only scored ^ (;﹏;) @zentatix ~", ShareText.eShareType.Crap),
			new ShareText("crap10", "My #thumbdrift score of ^ makes me want to smash my phone! @zentatix ~", ShareText.eShareType.Crap),
			new ShareText("crap11", "Only shared this for coins! Because my score was terrible #thumbdrift by @zentatix", ShareText.eShareType.NULL),
			new ShareText("delorean1", "I hit 88mph and saw some serious $#!% with #thumbdrift by @ZentaTix ~", ShareText.eShareType.Outatime),
			new ShareText("delorean2", "Roads? Turns out we needed them to drift after all! #thumbdrift @ZentaTix ~", ShareText.eShareType.Outatime),
			new ShareText("delorean3", "If you're going to build a drift machine, why not do it with some style. #thumbdrift @ZentaTix", ShareText.eShareType.Outatime),
			new ShareText("delorean4", "GREAT SCOTT! I just got an awesome score in #thumbdrift by @ZentaTix ~", ShareText.eShareType.Outatime),
			new ShareText("delorean5", "1.21 gigawatts of pure drifting. #thumbdrift @ZentaTix ~", ShareText.eShareType.Outatime),
			new ShareText("madmax1", "The last of the V8 Interceptors knows how to get sideways in #thumbdrift by @ZentaTix", ShareText.eShareType.RadRexV8),
			new ShareText("madmax2", "I am a fuel-injected drift machine in #thumbdrift by@ZentaTix ~", ShareText.eShareType.RadRexV8),
			new ShareText("madmax3", "I'm a drift warrior searching for a righteous cause in #thumbdrift by @ZentaTix", ShareText.eShareType.RadRexV8),
			new ShareText("madmax4", "WITNESS MY SCORE! #thumbdrift @ZentaTix ~", ShareText.eShareType.RadRexV8),
			new ShareText("madmax5", "I drift. I crash. I DRIFT AGAIN! #thumbdrift @ZentaTix ~", ShareText.eShareType.RadRexV8),
			new ShareText("voxel1", "Drift in 8-bit glory with #thumbdrift @zentatix. ~", ShareText.eShareType.VoxeyLady),
			new ShareText("voxel2", "These voxels get sideways in #thumbdrift @zentatix ~", ShareText.eShareType.VoxeyLady),
			new ShareText("voxel3", "Move over Vauxhall, here comes Voxel! #thumbdrift @zentatix ~", ShareText.eShareType.VoxeyLady),
			new ShareText("voxel4", "Drifiting has never been so cubic #thumbdrift @zentatix ~", ShareText.eShareType.VoxeyLady),
			new ShareText("voxel5", "Each 8-bit cube is pack with drift power! #thumbdrift @zentatix ~", ShareText.eShareType.VoxeyLady),
			new ShareText("tank1", "Drifting a tank? Sure why not #thumbdrift @zentatix ~", ShareText.eShareType.Tank),
			new ShareText("tank2", "Tanks to #thumbdrift I now know how to drift @zentatix ~", ShareText.eShareType.Tank),
			new ShareText("tank3", "Tank drifting isn't normal...but in @zentatix #thumbdrift it is! ~", ShareText.eShareType.Tank),
			new ShareText("tank4", "Pssst, ever seen a tank drift? Check out #thumbdrift @zentatix! ~", ShareText.eShareType.Tank),
			new ShareText("tank5", "The days of non-drifting tanks are over! Download #thumbdrift @zentatix", ShareText.eShareType.Tank),
			new ShareText("GTR1", "Don't be missin' this Nissan, download @zentatix #thumbdrift ~", ShareText.eShareType.GTR),
			new ShareText("GTR2", "You can't spell GREAT without GT-R! #thumbdrift @zentatix ~", ShareText.eShareType.GTR),
			new ShareText("GTR3", "It's fast, it's furious and it's in #thumbdrift @zentatix ~", ShareText.eShareType.GTR),
			new ShareText("GTR4", "Drift in Nissan's masterpiece with #thumbdrift @zentatix ~", ShareText.eShareType.GTR),
			new ShareText("GTR5", "Can you handle the power of the GT-R? #thumbdrift @zentatix ~", ShareText.eShareType.GTR),
			new ShareText("PewDiePie1", "Don't be missin' this Nissan, @pewdiepie's new ride in #thumbdrift by @zentatix ~", ShareText.eShareType.PewDiePie),
			new ShareText("PewDiePie2", "It's got a V4 so you know it's FAST. Ride @pewdiepie's car in #thumbdrift by @zentatix ~", ShareText.eShareType.PewDiePie),
			new ShareText("PewDiePie3", "Drifting around in style with @pewdiepie's new car in #thumbdrift by @zentatix ~", ShareText.eShareType.PewDiePie),
			new ShareText("PewDiePie4", "Don't let the power of the V4 scare you. @pewdiepie's car now in #thumbdrift by @zentatix ~", ShareText.eShareType.PewDiePie),
			new ShareText("PewDiePie5", "It goes FAST you idiots. @pewdiepie's new car now in  #thumbdrift by @zentatix ~", ShareText.eShareType.PewDiePie),
			new ShareText("PewDiePie6", "Hey @pewdiepie I crashed your car in  #thumbdrift by @zentatix Sorry! ~", ShareText.eShareType.PewDiePie),
			new ShareText("PewDiePie7", "Hey @pewdiepie how's my driving? Play #thumbdrift by @zentatix ~", ShareText.eShareType.PewDiePie),
			new ShareText("PewDiePie8", "Only shared this for coins! Thanks @pewdiepie #thumbdrift by @zentatix", ShareText.eShareType.PewDiePie),
			new ShareText("PewDiePie9", "It's a neeeeesaaaaaan. Check out @pewdiepie's new ride in #thumbdrift by @zentatix ~", ShareText.eShareType.PewDiePie),
			new ShareText("PewDiePie10", "Powered by Bro Fist Technology @pewdiepie's car is in #thumbdrift by @zentatix ~", ShareText.eShareType.PewDiePie),
			new ShareText("Yogscast1", "Sorry @yogscat I smashed your car in #thumbdrift by @zentatix", ShareText.eShareType.Yogscast),
			new ShareText("Yogscast2", "Who taught Mandrew how to drive? Drift the @yogscat car in #thumbdrift by @zentatix", ShareText.eShareType.Yogscast),
			new ShareText("Yogscast3", "Only shared this for coins & to say @yogcast's car is awesome #thumbdrift @zentatix", ShareText.eShareType.Yogscast),
			new ShareText("Yogscast4", "Mandrew's Mobile Home (@yogcast) drifted like a pro in #thumbdrift by @ZentaTix", ShareText.eShareType.Yogscast),
			new ShareText("Yogscast5", "I hope @yogcast are impressed by my score of ^ in #thumbdrift by @ZentaTix", ShareText.eShareType.Yogscast),
			new ShareText("WongMobile1", "Sorry @fwong I smashed your car in #thumbdrift by @zentatix", ShareText.eShareType.WongMobile),
			new ShareText("WongMobile2", "I rocked out in the Wongmobile until the end. Drive @fwong's car in #thumbdrift @zentatix", ShareText.eShareType.WongMobile),
			new ShareText("WongMobile3", "Only shared this for coins & to say @fwong's car is awesome #thumbdrift @zentatix", ShareText.eShareType.WongMobile),
			new ShareText("Vagabond1", "TRACK DAY BRO! Drive @regularcars's Vagabond in #thumbdrift by @zentatix", ShareText.eShareType.Vagabond),
			new ShareText("Vagabond2", "Only shared this for coins & to say @regularcars Vagabond is awesome in #thumbdrift @zentatix", ShareText.eShareType.Vagabond),
			new ShareText("Vagabond3", "Hey @regularcars I crashed your Vagabond! Sorry! #thumbdrift by @zentatix", ShareText.eShareType.Vagabond),
			new ShareText("Vagabond4", "I hope @regularcars notices me and my score of ^ in #thumbdrift by @zentatix", ShareText.eShareType.Vagabond),
			new ShareText("r34panthaa1", "Only shared this for coins & to say @blackpanthaayt ride is awesome in #thumbdrift @zentatix", ShareText.eShareType.r34panthaa),
			new ShareText("r34panthaa2", "Hey @blackpanthaayt I crashed Wang Gang Geoff! Sorry! #thumbdrift by @zentatix", ShareText.eShareType.r34panthaa),
			new ShareText("r34panthaa3", "Hey @blackpanthaayt check out my score of ^ in #thumbdrift by @zentatix", ShareText.eShareType.r34panthaa),
			new ShareText("r34panthaa4", "I hope @blackpanthaayt notices me and my score of ^ in #thumbdrift by @zentatix", ShareText.eShareType.r34panthaa),
			new ShareText("Tactical1", "I hope @burnie notices me and my score of ^ in #thumbdrift by @zentatix", ShareText.eShareType.Tactical),
			new ShareText("Tactical2", "Just drifted in the @RoosterTeeth Tactical Vehicle in #thumbdrift by @zentatix", ShareText.eShareType.Tactical),
			new ShareText("Tactical3", "Hey @AchievementHunt your #thumbdrift car is awesome! @zentatix", ShareText.eShareType.Tactical),
			new ShareText("Tactical4", "I just scored ^ in #thumbdrift by @ZentaTix with the @RoosterTeeth Vehicle ~", ShareText.eShareType.Tactical),
			new ShareText("JackSepticEye1", "I hope @Jack_Septic_Eye notices me and my score of ^ in #thumbdrift by @zentatix", ShareText.eShareType.JackSepticEye),
			new ShareText("JackSepticEye2", "Only shared this for coins! And to tell @Jack_Septic_Eye he's in #thumbdrift Please don't sue @zentatix", ShareText.eShareType.JackSepticEye),
			new ShareText("JackSepticEye3", "Hey @Jack_Septic_Eye I crashed your giant eyeball in #thumbdrift by @zentatix Sorry!", ShareText.eShareType.JackSepticEye),
			new ShareText("RomanAtwod1", "Only shared this for coins! And to tell @RomanAtwood he's in #thumbdrift Please don't sue @zentatix", ShareText.eShareType.RomanAtwod),
			new ShareText("RomanAtwod2", "Hey @RomanAtwood I crashed your GTR R35 in #thumbdrift by @zentatix Sorry!", ShareText.eShareType.RomanAtwod),
			new ShareText("RomanAtwod3", "I hope @RomanAtwood ais impressed by my driving in #thumbdrift by @ZentaTix", ShareText.eShareType.RomanAtwod),
			new ShareText("Trike1", "Only shared this for coins & to say @amazingphil @danisnotonfire are in #thumbdrift Don't sue @zentatix", ShareText.eShareType.Trike),
			new ShareText("Trike2", "Hey @amazingphil @danisnotonfire I crashed your trike in #thumbdrift by @zentatix Sorry!", ShareText.eShareType.Trike),
			new ShareText("Trike3", "I hope @amazingphil @danisnotonfire notice me and my score of ^ in #thumbdrift by @zentatix", ShareText.eShareType.Trike),
			new ShareText("CorvetteC6Z061", "Sorry @RomanAtwood I crashed your dad's car in #thumbdrift @zentatix", ShareText.eShareType.CorvetteC6Z06),
			new ShareText("CorvetteC6Z062", "Just drifted in @RomanAtwood 's dads car in #thumbdrift by @zentatix", ShareText.eShareType.CorvetteC6Z06),
			new ShareText(string.Empty, string.Empty, ShareText.eShareType.NULL)
		};

		/// <summary>
		/// Each call builds a fresh enumerator with its own position, so two foreach loops over the
		/// same sheet, even nested ones, do not disturb each other.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return new SheetEnumerator(this);
		}
		
		/// <summary>
		/// Counts every row including the trailing sentinel, so this is 120 and a loop bounded by
		/// Length also visits the row that unkown returns.
		/// </summary>
		public int Length
		{
			get { return _rows.Length; }
		}
		
		/// <summary>
		/// Straight array access with no check of its own: this[0] is std1 and this[119] is the
		/// sentinel, while any idx below 0 or at or above Length throws IndexOutOfRangeException.
		/// </summary>
		public ShareText this[int idx]
		{
			get { return _rows[idx]; }
		}

		/// <summary>
		/// Finds a row by id with a front-to-back scan, so the cost grows with the row's position:
		/// "crap3" sits at index 44 and is found on the 45th comparison. The first match wins if
		/// ids ever repeat.
		/// </summary>
		public ShareText this[string id]
		{
			get 
			{ 
				// Compares with the string == operator, which is ordinal and case-sensitive, so
				// "gtr1" will not find the row whose id is "GTR1".
				for (int i = 0; i < _rows.Length; i++)
				{
					if (_rows[i].id == id)
					{
						return _rows[i];
					}
				}
				// Reached only when no id matched; callers get null instead of an exception and
				// must check for it before reading the row.
				return null;

			}
		}

		/// <summary>
		/// Hands back the backing array itself, not a copy, so assigning an element through the
		/// result changes what the indexers, the named properties and the enumerator return from
		/// then on.
		/// </summary>
		public ShareText[] ToArray()
		{
			return _rows;
		}

		/// <summary>
		/// Each named property is a fixed index into _rows that must match the row order above; for
		/// example crap1 reads 42 because the 37 std rows and 5 good rows come before it.
		/// </summary>
		public ShareText std1 { get { return _rows[0]; } }
		public ShareText std2 { get { return _rows[1]; } }
		public ShareText std3 { get { return _rows[2]; } }
		public ShareText std4 { get { return _rows[3]; } }
		public ShareText std5 { get { return _rows[4]; } }
		public ShareText std6 { get { return _rows[5]; } }
		public ShareText std7 { get { return _rows[6]; } }
		public ShareText std8 { get { return _rows[7]; } }
		public ShareText std9 { get { return _rows[8]; } }
		public ShareText std10 { get { return _rows[9]; } }
		public ShareText std11 { get { return _rows[10]; } }
		public ShareText std12 { get { return _rows[11]; } }
		public ShareText std13 { get { return _rows[12]; } }
		public ShareText std14 { get { return _rows[13]; } }
		public ShareText std15 { get { return _rows[14]; } }
		public ShareText std16 { get { return _rows[15]; } }
		public ShareText std17 { get { return _rows[16]; } }
		public ShareText std18 { get { return _rows[17]; } }
		public ShareText std19 { get { return _rows[18]; } }
		public ShareText std20 { get { return _rows[19]; } }
		public ShareText std21 { get { return _rows[20]; } }
		public ShareText std22 { get { return _rows[21]; } }
		public ShareText std23 { get { return _rows[22]; } }
		public ShareText std24 { get { return _rows[23]; } }
		public ShareText std25 { get { return _rows[24]; } }
		public ShareText std26 { get { return _rows[25]; } }
		public ShareText std27 { get { return _rows[26]; } }
		public ShareText std28 { get { return _rows[27]; } }
		public ShareText std29 { get { return _rows[28]; } }
		public ShareText std30 { get { return _rows[29]; } }
		public ShareText std31 { get { return _rows[30]; } }
		public ShareText std32 { get { return _rows[31]; } }
		public ShareText std33 { get { return _rows[32]; } }
		public ShareText std34 { get { return _rows[33]; } }
		public ShareText std35 { get { return _rows[34]; } }
		public ShareText std36 { get { return _rows[35]; } }
		public ShareText std37 { get { return _rows[36]; } }
		/// <summary>
		/// The good run starts at 37, directly after the last std row at 36.
		/// </summary>
		public ShareText good1 { get { return _rows[37]; } }
		public ShareText good2 { get { return _rows[38]; } }
		public ShareText good3 { get { return _rows[39]; } }
		public ShareText good4 { get { return _rows[40]; } }
		public ShareText good5 { get { return _rows[41]; } }
		/// <summary>
		/// The crap run covers 42-52, eleven rows ending just before the first car-specific row.
		/// </summary>
		public ShareText crap1 { get { return _rows[42]; } }
		public ShareText crap2 { get { return _rows[43]; } }
		public ShareText crap3 { get { return _rows[44]; } }
		public ShareText crap4 { get { return _rows[45]; } }
		public ShareText crap5 { get { return _rows[46]; } }
		public ShareText crap6 { get { return _rows[47]; } }
		public ShareText crap7 { get { return _rows[48]; } }
		public ShareText crap8 { get { return _rows[49]; } }
		public ShareText crap9 { get { return _rows[50]; } }
		public ShareText crap10 { get { return _rows[51]; } }
		public ShareText crap11 { get { return _rows[52]; } }
		/// <summary>
		/// The car-specific runs begin here at 53 and continue without gaps to 118.
		/// </summary>
		public ShareText delorean1 { get { return _rows[53]; } }
		public ShareText delorean2 { get { return _rows[54]; } }
		public ShareText delorean3 { get { return _rows[55]; } }
		public ShareText delorean4 { get { return _rows[56]; } }
		public ShareText delorean5 { get { return _rows[57]; } }
		public ShareText madmax1 { get { return _rows[58]; } }
		public ShareText madmax2 { get { return _rows[59]; } }
		public ShareText madmax3 { get { return _rows[60]; } }
		public ShareText madmax4 { get { return _rows[61]; } }
		public ShareText madmax5 { get { return _rows[62]; } }
		public ShareText voxel1 { get { return _rows[63]; } }
		public ShareText voxel2 { get { return _rows[64]; } }
		public ShareText voxel3 { get { return _rows[65]; } }
		public ShareText voxel4 { get { return _rows[66]; } }
		public ShareText voxel5 { get { return _rows[67]; } }
		public ShareText tank1 { get { return _rows[68]; } }
		public ShareText tank2 { get { return _rows[69]; } }
		public ShareText tank3 { get { return _rows[70]; } }
		public ShareText tank4 { get { return _rows[71]; } }
		public ShareText tank5 { get { return _rows[72]; } }
		public ShareText GTR1 { get { return _rows[73]; } }
		public ShareText GTR2 { get { return _rows[74]; } }
		public ShareText GTR3 { get { return _rows[75]; } }
		public ShareText GTR4 { get { return _rows[76]; } }
		public ShareText GTR5 { get { return _rows[77]; } }
		public ShareText PewDiePie1 { get { return _rows[78]; } }
		public ShareText PewDiePie2 { get { return _rows[79]; } }
		public ShareText PewDiePie3 { get { return _rows[80]; } }
		public ShareText PewDiePie4 { get { return _rows[81]; } }
		public ShareText PewDiePie5 { get { return _rows[82]; } }
		public ShareText PewDiePie6 { get { return _rows[83]; } }
		public ShareText PewDiePie7 { get { return _rows[84]; } }
		public ShareText PewDiePie8 { get { return _rows[85]; } }
		public ShareText PewDiePie9 { get { return _rows[86]; } }
		public ShareText PewDiePie10 { get { return _rows[87]; } }
		public ShareText Yogscast1 { get { return _rows[88]; } }
		public ShareText Yogscast2 { get { return _rows[89]; } }
		public ShareText Yogscast3 { get { return _rows[90]; } }
		public ShareText Yogscast4 { get { return _rows[91]; } }
		public ShareText Yogscast5 { get { return _rows[92]; } }
		public ShareText WongMobile1 { get { return _rows[93]; } }
		public ShareText WongMobile2 { get { return _rows[94]; } }
		public ShareText WongMobile3 { get { return _rows[95]; } }
		public ShareText Vagabond1 { get { return _rows[96]; } }
		public ShareText Vagabond2 { get { return _rows[97]; } }
		public ShareText Vagabond3 { get { return _rows[98]; } }
		public ShareText Vagabond4 { get { return _rows[99]; } }
		public ShareText r34panthaa1 { get { return _rows[100]; } }
		public ShareText r34panthaa2 { get { return _rows[101]; } }
		public ShareText r34panthaa3 { get { return _rows[102]; } }
		public ShareText r34panthaa4 { get { return _rows[103]; } }
		public ShareText Tactical1 { get { return _rows[104]; } }
		public ShareText Tactical2 { get { return _rows[105]; } }
		public ShareText Tactical3 { get { return _rows[106]; } }
		public ShareText Tactical4 { get { return _rows[107]; } }
		public ShareText JackSepticEye1 { get { return _rows[108]; } }
		public ShareText JackSepticEye2 { get { return _rows[109]; } }
		public ShareText JackSepticEye3 { get { return _rows[110]; } }
		public ShareText RomanAtwod1 { get { return _rows[111]; } }
		public ShareText RomanAtwod2 { get { return _rows[112]; } }
		public ShareText RomanAtwod3 { get { return _rows[113]; } }
		public ShareText Trike1 { get { return _rows[114]; } }
		public ShareText Trike2 { get { return _rows[115]; } }
		public ShareText Trike3 { get { return _rows[116]; } }
		public ShareText CorvetteC6Z061 { get { return _rows[117]; } }
		public ShareText CorvetteC6Z062 { get { return _rows[118]; } }
		/// <summary>
		/// Reads the last slot, 119, which equals Length - 1 only while the table holds exactly 120
		/// rows; a row added before the sentinel pushes it to 120 and this index must move with it.
		/// </summary>
		public ShareText unkown { get { return _rows[119]; } }


		/// <summary>
		/// Reads the outer class's private _rows directly, which a nested class is allowed to do,
		/// and keeps a reference to the sheet rather than a copy of the rows.
		/// </summary>
		private class SheetEnumerator : IEnumerator
		{
			SheetShareText t;
		    /// <summary>
		    /// Starts one position before the first row, so MoveNext must be called before Current;
		    /// reading Current at -1 throws IndexOutOfRangeException.
		    /// </summary>
		    private int idx = -1;
			
		    public SheetEnumerator(SheetShareText t)
		    {
		        this.t = t;
		    }

		    // Increment the index and return false when the list is exhausted
		    public bool MoveNext()
		    {
		        // Advances only while another row remains: with 120 rows idx goes from 0 to 119,
		        // the 121st call returns false, and idx stays at 119, so Current keeps returning
		        // the last row afterwards instead of throwing.
		        if (idx < t._rows.Length - 1)
		        {
		            idx++;
		            return true;
		        }
		        return false;
		    }

		    // Property accesser for retrieving the value in the list
		    public object Current
		    {
		        // Returns the row at the current position as object; the row is not copied, so
		        // changes made to the row show through.
		        get { return t._rows[idx]; }
		    }

		    // Reset the index if this is called
		    public void Reset()
		    {
		        // Going back to -1 makes the next MoveNext land on row 0, giving the same sequence
		        // as a fresh enumerator.
		        idx = -1;
		    }
		}
	}
}
