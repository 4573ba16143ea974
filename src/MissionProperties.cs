/*
 * Serializable mission record grouping an icon asset, its levels and its rewards, plus the array
 * wrapper loaded from the missions JSON file.
 */
using UnityEngine;


[System.Serializable]
public class MissionProperties : ConfigurationObject
{
    [SerializeField]
    public string iconAsset;
    [SerializeField]
    public LevelProperties[] levels;
    [SerializeField]
    public RewardProperties[] rewards;

    public void CreateDummyData()
    {        
        
    }
}

[System.Serializable]
public class MissionsConfiguration
{
    [SerializeField]
    public MissionProperties[] missions;
}
