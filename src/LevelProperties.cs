/*
 * Serializable level record: background, enemies with their positions, win and lose time limits,
 * taps needed to win, and a speed multiplier that defaults to 1.
 */
using UnityEngine;

[System.Serializable]
public class LevelProperties : ConfigurationObject
{
    [SerializeField]
    public string backgroundAsset;    
    [SerializeField]
    public EnemyProperties[] enemies;
    [SerializeField]
    public Vector2[] enemyPositions;
    [SerializeField]
    public float loseTimeLimit;
    [SerializeField]
    public float winTimeLimit;
    [SerializeField]
    public int totalTapsToWin;
    [SerializeField]
    public float gameSpeedMultiplier = 1;
    
    /// <summary>
    /// Builds an editor label from the first enemy's template, found through GameConfiguration's id
    /// lookup. For example, name L1, background park and template Rex give 'L1; bg: PARK; enemy:
    /// REX'.
    /// </summary>
    public override string GetEditingName()
    {
        if (enemies != null && enemies.Length > 0)
        {
            string enemyName = GameConfiguration.instance.GetObjectByID(enemies[0].templateObjectId).name;
            return "" + name + "; bg: " + backgroundAsset.ToUpper() + "; enemy: " + enemyName.ToUpper();
        }
        else
        {
            return "" + name + "; bg: " + backgroundAsset.ToUpper();
        }
    }

    /// <summary>
    /// Random time limits fall between 0 and 1000. One blank enemy is added, with its template id
    /// left null.
    /// </summary>
    public void CreateDummyData()
    {
	    name = "LEVEL_X_Y";
	   
        
        loseTimeLimit = UnityEngine.Random.value * 1000;
        winTimeLimit = UnityEngine.Random.value * 1000;
        enemies = new EnemyProperties[1];        
        for (int i = 0; i < 1; i++)
        {
            enemies[i] = new EnemyProperties();
        }
    }
}
