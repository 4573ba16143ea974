/*
 * Holds all game configuration sections (locale, cups, missions, enemies, attacks, gameplay) on
 * one scene component and moves them to and from six JSON files under Assets with JsonUtility.
 * Awake loads the files into the instance found through the cached lookup, so this component must
 * be in the scene before any static call. Lookups by id or name scan attacks, then enemies, then
 * missions, and return the first match. SaveConfig writes each section back as indented JSON.
 */
using UnityEngine;
using System;
using System.IO;

[System.Serializable]
public class GameConfiguration : MonoBehaviour
{
	private static GameConfiguration internalInstance;

	/// <summary>
	/// Caches the first GameConfiguration found in the scene. While none exists, the cache stays
	/// null and the search runs again. Unity's null comparison also treats a destroyed instance as
	/// null, so it is searched for again.
	/// </summary>
	public static GameConfiguration instance
	{
		get
		{
			if(internalInstance == null)
			{
				internalInstance = GameObject.FindObjectOfType<GameConfiguration>();
			}
			return internalInstance;
		}
	}

    [SerializeField]
    public LocaleConfiguration localeConfiguration;

    [SerializeField]
    public CupsConfiguration cupsConfiguration;

    [SerializeField]
    public MissionsConfiguration missionsConfiguration;

    [SerializeField]
    public EnemiesConfiguration enemiesConfiguration;

    [SerializeField]
    public AttacksConfiguration attacksConfiguration;

    [SerializeField]
    public GameplayConfiguration gameplayConfiguration;

    /// <summary>
    /// Loading in Awake makes the configuration ready before the Start methods of components
    /// already in the scene run.
    /// </summary>
    void Awake()
	{
        LoadConfig();
    }

    /// <summary>
    /// Only attacks, enemies and missions are searched. Ids of cups, levels or nested records
    /// return null.
    /// </summary>
    public ConfigurationObject GetObjectByID(string id)
    {
        foreach (var attack in attacksConfiguration.attacks)
        {
            if (attack.objectId == id)
                return attack;
        }
        foreach (var attack in enemiesConfiguration.enemies)
        {
            if (attack.objectId == id)
                return attack;
        }        
        foreach (var attack in missionsConfiguration.missions)
        {
            if (attack.objectId == id)
                return attack;
        }    
        return null;
    }

    /// <summary>
    /// Names are not checked for uniqueness, so when two records share a name, the one earliest in
    /// search order wins, e.g. an attack before an enemy.
    /// </summary>
    public ConfigurationObject GetObjectByName(string name)
    {
        foreach (var attack in attacksConfiguration.attacks)
        {
            if (attack.name == name)
                return attack;
        }
        foreach (var attack in enemiesConfiguration.enemies)
        {
            if (attack.name == name)
                return attack;
        }        
        foreach (var attack in missionsConfiguration.missions)
        {
            if (attack.name == name)
                return attack;
        }        
        return null;
    }

    /// <summary>
    /// Paths are relative to the process working directory, which in the editor is the project
    /// folder. Each file is overwritten whole, one section at a time, so a failure midway leaves
    /// earlier files updated and later ones unchanged.
    /// </summary>
    public static void SaveConfig()
    {
        string missionsJson = JsonUtility.ToJson(instance.missionsConfiguration, true);
        File.WriteAllText("Assets/missionsConfiguration.json", missionsJson);

        string cupsJson = JsonUtility.ToJson(instance.cupsConfiguration, true);
        File.WriteAllText("Assets/cupsConfiguration.json", cupsJson);

        string enemiesJson = JsonUtility.ToJson(instance.enemiesConfiguration, true);
        File.WriteAllText("Assets/enemiesConfiguration.json", enemiesJson);

      

        string attacksJson = JsonUtility.ToJson(instance.attacksConfiguration, true);
        File.WriteAllText("Assets/attacksConfiguration.json", attacksJson);

        string localeJson = JsonUtility.ToJson(instance.localeConfiguration, true);
        File.WriteAllText("Assets/localeConfiguration.json", localeJson);

        string gameplayJson = JsonUtility.ToJson(instance.gameplayConfiguration, true);
        File.WriteAllText("Assets/gameplayConfiguration.json", gameplayJson);

    }
    /// <summary>
    /// All six files are read and parsed before any field is assigned, so a read or parse failure
    /// throws before the instance changes.
    /// </summary>
    public static void LoadConfig()
    {
        string missionsJson = File.ReadAllText("Assets/missionsConfiguration.json");
        string cupsJson = File.ReadAllText("Assets/cupsConfiguration.json");
        string enemiesJson = File.ReadAllText("Assets/enemiesConfiguration.json");
        string attacksJson = File.ReadAllText("Assets/attacksConfiguration.json");
        string localeJson = File.ReadAllText("Assets/localeConfiguration.json");
        string gameplayJson = File.ReadAllText("Assets/gameplayConfiguration.json");

        MissionsConfiguration missions = JsonUtility.FromJson<MissionsConfiguration>(missionsJson);
        CupsConfiguration cups = JsonUtility.FromJson<CupsConfiguration>(cupsJson);
        EnemiesConfiguration enemies = JsonUtility.FromJson<EnemiesConfiguration>(enemiesJson);
        AttacksConfiguration attacks = JsonUtility.FromJson<AttacksConfiguration>(attacksJson);
        LocaleConfiguration locale = JsonUtility.FromJson<LocaleConfiguration>(localeJson);
        GameplayConfiguration gameplay = JsonUtility.FromJson<GameplayConfiguration>(gameplayJson);

        instance.gameplayConfiguration = gameplay;
        instance.missionsConfiguration = missions;
        instance.cupsConfiguration = cups;
        instance.enemiesConfiguration = enemies;
        instance.attacksConfiguration = attacks;
        instance.localeConfiguration = locale;
    }
}
