/*
 * Serializable reward, either an avatar or soft currency, with a string value and an amount.
 */
using UnityEngine;


[System.Serializable]
public class RewardProperties : ConfigurationObject
{
    [SerializeField]
    public rewardType type;
    [SerializeField]
    public string value;
    [SerializeField]
    public float ammount;
}

public enum rewardType
{
    avatar,
    softCurrency
}
