/*
 * Serializable shot data: a set of curve parameters and a speed multiplier that defaults to 1.
 */
using UnityEngine;

[System.Serializable]
public class ShootProperties : ConfigurationObject
{
    [SerializeField]
    public CurveProperties[] curves;
    [SerializeField]
    public float speedMultiplier = 1;

    public void CreateDummyData ()
    {
        // Both slots of the array stay null.
        curves = new CurveProperties[2];
    }
}
