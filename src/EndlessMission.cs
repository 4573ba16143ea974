/*
 * Mission variant for endless play. Each requested level is cloned from a random configured
 * mission's first level, then given the enemies of a random level of the mission named
 * endlessMission and a random enemy skin. The reported level count follows the game manager's
 * current index, so it always stays ahead. The static helper builds the endless mission's own
 * properties by cloning the first configured mission.
 */
using System;
using UnityEngine;
[Serializable]
public class EndlessMission : Mission {
	public EndlessMission(MissionProperties properties):base(properties){

	}
 
	public override Level GetLevelAt (int index)
	{
		MissionProperties[] missions = GameConfiguration.instance.missionsConfiguration.missions;
		MissionProperties mission = missions[UnityEngine.Random.Range(0,missions.Length)];
		LevelProperties level = mission.levels[0];
		// The JSON round trip gives a separate copy, so the new id and enemy changes leave the
		// configured level untouched.
		level =  JsonUtility.FromJson<LevelProperties>( JsonUtility.ToJson(level));
		level.GenerateUniqueId();
		MissionProperties mp = GameConfiguration.instance.GetObjectByName("endlessMission") as MissionProperties;
 
		level.enemies = mp.levels[UnityEngine.Random.Range(0,mp.levels.Length)].enemies;
		Level lvl = new Level(level);
		// The integer Random.Range excludes its upper bound, so the skin is Enemy1 through
		// Enemy10.
		lvl.enemies[0].skinAsset = "Enemy"+UnityEngine.Random.Range(1,11).ToString();
		return lvl;
	}

	public override int GetLevelsLenght()
	{
		GameManager gameManager = GameObject.FindObjectOfType<GameManager>();
		// Always reports ten levels beyond the current index, so the mission never runs out of
		// levels.
		return gameManager.levelIndex + 10 ;
	}


    public static MissionProperties GetEndlessMissionProperties()
    {
        MissionProperties mp = JsonUtility.FromJson<MissionProperties>(JsonUtility.ToJson(GameConfiguration.instance.missionsConfiguration.missions[0]));
		 UnityEngine.Debug.Log("old Id"+GameConfiguration.instance.missionsConfiguration.missions[0].objectId);
		mp.GenerateUniqueId();
		UnityEngine.Debug.Log("new Id"+mp.objectId);
		// Clearing rewards makes HasSoftCurrencyReward return false for the endless mission.
		mp.rewards = null;
        mp.name = "endlessMission";
        return mp;
    }

	public bool HasSoftCurrencyReward(){
		return rewards != null && rewards.Length>0;
	}
	public int SoftCurrencyRewardAmmount(){
		return rewards[0].GetSoftCurrencyAmmount();
	}

    internal Sprite GetAvatarRewardSprite()
    {
		return rewards[0].GetAvatarPrefab().GetComponentInChildren<CharacterAnimationController>().icon;
    }

    internal string GetAvatarRewardName()
    {
		return rewards[0].value;
    }
}
