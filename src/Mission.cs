/*
 * Describes one mission as a target on one or two shared Stat counters. Each constructor stores
 * the counter's current value as the start and start plus amount as the end, Check compares the
 * live counters with those ends, and Save writes the numbers to PlayerPrefs.
 */
using UnityEngine;

[System.Serializable]
public class Mission{
	
	public string _missionTitle;
	public int _reward;
	
	public int _startNum;
	public int _endNum;
	public Stat _stat;

	public int _startNum2;
	public int _endNum2;
	public Stat _stat2;

	public int _type;

	public bool _dual;

	public Mission(){}

	//Single mission
	public Mission(string missionTitle, int coinReward, int amount, Stat stat, int type){
		_missionTitle = missionTitle;
		_reward = coinReward;
		_stat = stat;
		_type = type;
		_startNum = _stat.num;
		_endNum = _startNum + amount;
		_dual = false;
	}

	//dual mission
	public Mission(string missionTitle, int coinReward, int amount, Stat stat, int amount2, Stat stat2, int type){
		_missionTitle = missionTitle;
		_reward = coinReward;
		_stat = stat;
		_startNum = _stat.num;
		_endNum = _startNum + amount;

		_stat2 = stat2;
		_startNum2 = _stat2.num;
		_endNum2 = _startNum2 + amount2;

		_type = type;

		_dual = true;
	}

	public bool Check(){
		// A run-distance mission whose start lies past the current run distance is moved onto that
		// distance with the same length, e.g. start 500, end 600, distance 12 gives start 12, end
		// 112.
		if(_stat == Statistics.currentRun && _startNum > UI.distanceRun){
			_endNum = Mathf.RoundToInt(UI.distanceRun) + (_endNum - _startNum);
			_startNum = Mathf.RoundToInt(UI.distanceRun);
		}

		// A dual mission succeeds only if the second counter still equals its end (type 5 sets
		// that end to its start). Any change regenerates the mission, with a notification when the
		// first target was not yet met.
		if(_dual){
			if(_stat.num >= _endNum){
				if(_stat2.num == _endNum2){
					return true;
				} else {
					MissionHandler.MakeMissions();
				}
			} else {
				if(_stat2.num != _endNum2){
					MissionHandler.MakeMissions();
					UI.MissionNotification(this, MissionHandler.currMiss, true);
				}
			}
		} else {
			if(_stat.num >= _endNum)
				return true;
		}
		return false;
	}

	public void Save(int mission){
		// The fields are title/reward/start/end/type/dual, followed by the two second-target
		// numbers for a dual mission.
		string save = string.Concat(_missionTitle,"/",_reward,"/",_startNum,"/",_endNum,"/",_type,"/",_dual);
		if(_dual){
			save = string.Concat(save,"/",_startNum2,"/",_endNum2);
		}
		PlayerPrefs.SetString( "Mission" + mission, save );
	}
}
