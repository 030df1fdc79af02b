/*
 * Builds and checks one mission. generate picks the mission's type from a shared static sequence,
 * built once after seeding Random with a fixed value. It then sets a goal from the mission number
 * or, for cumulative types, from an anchor saved in MGLocalStorage. getDescription fills a
 * GE_CopyDeck template with progress and goal. Each checkMissionParams_* method returns false
 * unless the mission has its type. generate must run first, since the other methods read the goal
 * it sets.
 */
using UnityEngine;
using System.Collections.Generic;

public class GE_MissionItem {
	
	
	static int missionRotationSeed = 351651;
	/// <summary>
	/// Shared by every instance and filled only on the first generate call; later calls reuse it,
	/// so all missions index one sequence.
	/// </summary>
	static List<int> _rnums = new List<int>();
	
	public MISSION_TYPE missionType;
	
	public bool passed;
	
	private int _missionNum;
	public int missionNum{
		get{
			return _missionNum;
		}
	}
	
	private int _goalParam;
	private int _progress;
	private int _goalDifference;
    /// <summary>
    /// The reward rises every two missions through integer division: with missionNum 5, 5 / 2 is 2,
    /// giving missionRewardBase + 2 × missionRewardInc.
    /// </summary>
    public int getReward()
    {

        return GE_GameSettings.missionRewardBase + missionNum / 2 * GE_GameSettings.missionRewardInc;

    }

    public void generate(int missionNum){

        Debug.Log("generate mission > missionNum: " + missionNum);
		
		_missionNum = missionNum;
		
		// Draws a value to reseed from at the end, since the fixed seed set below would otherwise
		// stay in force for later Random calls.
		float rndSeedSave = Random.value;
		
		Random.seed = missionRotationSeed;
		
		List<MISSION_TYPE> missionTypesList = new List<MISSION_TYPE>();
		missionTypesList.Add(MISSION_TYPE.coinCombo);
		missionTypesList.Add(MISSION_TYPE.coinCollected);
		missionTypesList.Add(MISSION_TYPE.distance);
		missionTypesList.Add(MISSION_TYPE.timeDrifting);
		missionTypesList.Add(MISSION_TYPE.cumulativeCoins);
        missionTypesList.Add(MISSION_TYPE.cumulativeDistance);
		missionTypesList.Add(MISSION_TYPE.cumulativeDrifting);
		
		List<MISSION_TYPE> missionTypesListWorking = new List<MISSION_TYPE>();
		
		MISSION_TYPE lastAdd = MISSION_TYPE.cumulativeCoins;
		int drawCount = 0;
		if(_rnums.Count < 1){
			// Draws types shuffle-bag style, refilling the bag of seven when it is empty. A draw
			// equal to the previous one is rejected and i steps back to retry, but the rejected
			// type is still removed from the bag. drawCount stops the loop after 1001 draws, so
			// the list can end up with fewer than 500 entries.
			for(int i=0; i<500; i++){
				
				if(missionTypesListWorking.Count < 1){
					missionTypesListWorking.AddRange(missionTypesList);
				}
				
				MISSION_TYPE add = MGTools.getRandomElementFromList<MISSION_TYPE>(missionTypesListWorking, false);
				missionTypesListWorking.Remove(add);
				if(add != lastAdd){
					_rnums.Add((int)add);
				}else{
					i--;
				}
				
				lastAdd = add;
				
				drawCount ++;
				if(drawCount > 1000){
					break;
				}
				
			}
		}
		
		// Wraps missionNum past the end of the list. With 500 entries and mission 1234, offset is
		// 2 × 500 = 1000, so index 234 is used. missionNum must not be negative.
		int offset = 0;
		if((_rnums.Count - 1) < _missionNum){
			offset = (_missionNum / _rnums.Count) * _rnums.Count;
		}
		
		int num = _rnums[_missionNum - offset];
		missionType = (MISSION_TYPE)num;
		
		// Per-run goals grow linearly with the mission number. For mission 10, coins are 5 + 15 =
		// 20 and distance is 200 + 3000 = 3200.
		switch(missionType){
			case MISSION_TYPE.coinCollected:
				_goalParam = (int)(5f + (_missionNum * 1.5f));
				break;
			case MISSION_TYPE.coinCombo:
				_goalParam = (int)(5f + (_missionNum * 0.5f));
				break;
			case MISSION_TYPE.distance:
				_goalParam = (int)(200f + (_missionNum * 300f));
				break;
			case MISSION_TYPE.timeDrifting:
				_goalParam = (int)(5f + (_missionNum * 1.2f));
				break;
			case MISSION_TYPE.timeOnTrack:
				_goalParam = (int)(3f + (_missionNum * 0.25f));
				break;
			case MISSION_TYPE.cumulativeCoins:
				// The anchor is saved per mission number, so the target stays fixed across
				// sessions, and 0 means none has been saved yet. The step is 200 × (1 + missionNum
				// / 10), so mission 23 uses 600.
				int cumCoinsAnchor = MGLocalStorage.getInt("cumulativeCoinsAnchor_" + _missionNum, 0);
				if(cumCoinsAnchor == 0){
					cumCoinsAnchor = generateCumulativeRollOverValue(GE_GameSettings.totalCoinsAllTime, 200 * (1 + (missionNum / 10)));
					MGLocalStorage.setInt("cumulativeCoinsAnchor_" + _missionNum, cumCoinsAnchor);
				}
				_goalParam = cumCoinsAnchor;
				if(_goalParam < 0){
					_goalParam = 50;
				}
				// _goalDifference is the amount still needed at generation time. If the total
				// already meets the goal, the goal moves to one past the total, so one more coin
				// passes.
				_goalDifference = _goalParam - GE_GameSettings.totalCoinsAllTime;
				if(_goalDifference <= 0){
					_goalDifference = 1;
					_goalParam = GE_GameSettings.totalCoinsAllTime + 1;
				}			
				break;
			case MISSION_TYPE.cumulativeDistance:
				int cumDistAnchor = MGLocalStorage.getInt("cumulativeDistAnchor_" + _missionNum, 0);
				if(cumDistAnchor == 0){
					cumDistAnchor = generateCumulativeRollOverValue(GE_GameSettings.totalDistance, 5000 * (1 + (missionNum / 10)));
					MGLocalStorage.setInt("cumulativeDistAnchor_" + _missionNum, cumDistAnchor);
				}
				_goalParam = cumDistAnchor;
				if(_goalParam <= 0){
					_goalParam = 400;
				}
				_goalDifference = _goalParam - GE_GameSettings.totalDistance;
				Debug.Log("_goalDifference: " + _goalDifference);
				if(_goalDifference < 0){
					Debug.LogError("### cumulativeDistance > goal difference is negative");
				}
				break;
			case MISSION_TYPE.cumulativeDrifting:
				int cumDriftAnchor = MGLocalStorage.getInt("cumulativeDriftAnchor_" + _missionNum, 0);
				if(cumDriftAnchor == 0){
					cumDriftAnchor = generateCumulativeRollOverValue((int)GE_GameSettings.totalDriftingTime, 40 * (1 + (missionNum / 10)));
					MGLocalStorage.setInt("cumulativeDriftAnchor_" + _missionNum, cumDriftAnchor);
				}
				_goalParam = cumDriftAnchor;
				if(_goalParam <= 0){
					_goalParam = 25;
				}
				_goalDifference = _goalParam - (int)GE_GameSettings.totalDriftingTime;
				if(_goalDifference < 0){
					Debug.LogError("### cumulativeDrifting > goal difference is negative");
				}
				break;
		}
		
		if(_goalDifference < 0){
			_goalDifference = 0;
		}
		
		// Reseeds from the value saved at the start rather than restoring the exact prior state.
		Random.seed = (int)(rndSeedSave * 10000f);
	}
	
	/// <summary>
	/// Rounds coreVal down to a step of multiplier and adds one step. For 1234 and 200: remainder
	/// 34, base 1200, result 1400. For 1390: remainder 190, and 10 &lt; 100, so base 1300 and
	/// result 1500.
	/// </summary>
	private int generateCumulativeRollOverValue(int coreVal, int multiplier){
		int modVal = coreVal % multiplier;
		int closestVal = coreVal - modVal;
		
		// Adds half a step when coreVal sits in the upper half of its step, so the target is not
		// left only a little above the current total.
		if((multiplier - modVal) < (multiplier / 2)){
			closestVal += (multiplier / 2);
		}
		
		int returnVal = closestVal + multiplier;

		// Each guard adds one more step while the result has not passed coreVal, at most three
		// steps in all.
		if(returnVal <= coreVal){
			returnVal += multiplier;
		}
		
		if(returnVal <= coreVal){
			returnVal += multiplier;
		}
		
		if(returnVal <= coreVal){
			returnVal += multiplier;
		}
		
		return returnVal;
	}
	
	/// <summary>
	/// Only the cumulative types refresh _progress here. For the others '#' shows whatever
	/// _progress last held.
	/// </summary>
	public string getDescription(){
		string desc = string.Empty;
		int goal = _goalParam;
				
		switch(missionType){
			case MISSION_TYPE.coinCollected:
				desc = GE_CopyDeck.MissionTypeCoinsCollected;
				break;
			case MISSION_TYPE.coinCombo:
				desc = GE_CopyDeck.MissionTypeCoinCombo;
				break;
			case MISSION_TYPE.distance:
				desc = GE_CopyDeck.MissionTypeDistance;
				goal = (int)Mathf.Floor(_goalParam / 10f);
				break;
			case MISSION_TYPE.timeDrifting:
				desc = GE_CopyDeck.MissionTypeTimeDrifting;
				break;
			case MISSION_TYPE.cumulativeCoins:
				_progress = GE_GameSettings.totalCoinsAllTime;
				desc = GE_CopyDeck.MissionTypeCumulativeCoins;
				break;
			case MISSION_TYPE.cumulativeDistance:
				// Progress uses totalDistanceAdjusted while the goal was anchored on
				// totalDistance, and the goal is shown divided by 10.
				_progress = GE_GameSettings.totalDistanceAdjusted;
				goal = _goalParam / 10;
				desc = GE_CopyDeck.MissionTypeCumulativeDistance;
				break;
			case MISSION_TYPE.cumulativeDrifting:
				_progress = (int)GE_GameSettings.totalDriftingTime;
				desc = GE_CopyDeck.MissionTypeCumulateDrift;
				break;
		}
		
		desc = desc.Replace("#", _progress.ToString("n0"));
		desc = desc.Replace("^", goal.ToString("n0"));
		
		return desc;
	}

	public bool checkMissionParams_coinCombo(int inVal){
		
		if(missionType == MISSION_TYPE.coinCombo
		   && inVal >= _goalParam){
			return true;
		}
		
		return false;
	}
	
	public bool checkMissionParams_coinCollected(int inVal){

		if(missionType == MISSION_TYPE.coinCollected
		   && inVal >= _goalParam){
			return true;
		}
		
		// For cumulative coins the input is compared with the remaining amount from generate, not
		// with the all-time goal.
		if(missionType == MISSION_TYPE.cumulativeCoins
		   && inVal >= _goalDifference){
			return true;
		}
		
		return false;
	}
	
	public bool checkMissionParams_distance(float inVal){
		
		if(missionType == MISSION_TYPE.distance
		   && inVal >= _goalParam){
			return true;
		}
		
		if(missionType == MISSION_TYPE.cumulativeDistance
		   && inVal >= _goalDifference){
			return true;
		}
		
		return false;
	}
	
	public bool checkMissionParams_onTrackTime(float inVal){
		
		if(missionType == MISSION_TYPE.timeOnTrack
		   && inVal >= _goalParam){
			return true;
		}
		
		return false;
	}
	
	public bool checkMissionParams_timeSpentDrifting(float inVal){
		
		if(missionType == MISSION_TYPE.timeDrifting
		   && inVal >= _goalParam){
			return true;
		}
		
		if(missionType == MISSION_TYPE.cumulativeDrifting
		   && inVal >= _goalDifference){
			return true;
		}
		
		return false;
	}

}
