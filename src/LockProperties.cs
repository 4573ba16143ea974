/*
 * Serializable unlock condition: a lock type, either none or soft currency, with a string value
 * and an amount.
 */
using UnityEngine;

[System.Serializable]
public class LockProperties : ConfigurationObject
{
    [SerializeField]
    public lockType type;
    [SerializeField]
    public string value;
    [SerializeField]
    public float ammount;
}

public enum lockType
{
    none,
    softCurrency
}
