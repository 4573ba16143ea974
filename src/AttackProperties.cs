/*
 * Serializable data describing one attack as a shoot part and a tap part, plus the wrapper array
 * that JsonUtility loads for attacks.
 */
using UnityEngine;

[System.Serializable]
public class AttackProperties : ConfigurationObject
{
    [SerializeField]
    public ShootProperties shoot;
    [SerializeField]
    public TapProperties tap;

    /// <summary>
    /// Fills only shoot, and tap keeps whatever it held.
    /// </summary>
    public void CreateDummyData()
    {        
        shoot = new ShootProperties();
        shoot.CreateDummyData();
    }
}

[System.Serializable]
public class AttacksConfiguration
{
    [SerializeField]
    public AttackProperties[] attacks;
}
