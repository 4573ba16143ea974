/*
 * Serializable description of a cup: its unlock conditions, its missions, start and end dates kept
 * as plain strings, and a pro flag. CupsConfiguration wraps the array loaded from JSON.
 */
using UnityEngine;

[System.Serializable]
public class CupProperties : ConfigurationObject
{
    [SerializeField]
    public LockProperties[] locks;
    [SerializeField]
    public MissionProperties[] missions;
    [SerializeField]
    public string startDate;
    [SerializeField]
    public string endDate;
    [SerializeField]
    public bool isProCup;
}

[System.Serializable]
public class CupsConfiguration
{
    [SerializeField]
    public CupProperties[] cups;
}
