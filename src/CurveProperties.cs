/*
 * Serializable parameters for a shot curve, in two groups, parable and comba. Each group has a
 * count, an amplitude and a decay, and comba also has an offset. Every value carries a variance
 * for random sampling.
 */
using UnityEngine;

[System.Serializable]
public class CurveProperties : ConfigurationObject {
    [SerializeField]
    public GameValuePropertyInt parableBounces;
    [SerializeField]
    public GameValuePropertyFloat parableAmplitude;
    [SerializeField]
    public GameValuePropertyFloat parableDecay;
    [SerializeField]
    public GameValuePropertyInt combaNum;
    [SerializeField]
    public GameValuePropertyFloat combaAmplitude;
    [SerializeField]
    public GameValuePropertyFloat combaDecay;
    [SerializeField]
    public GameValuePropertyFloat combaOffset;

    /// <summary>
    /// Creates every property up front, so a new object can be sampled or edited without null
    /// checks.
    /// </summary>
    public CurveProperties()
    {
        parableBounces = new GameValuePropertyInt();
        combaNum = new GameValuePropertyInt();
        parableAmplitude = new GameValuePropertyFloat();
        parableDecay = new GameValuePropertyFloat();
        combaAmplitude = new GameValuePropertyFloat();
        combaDecay = new GameValuePropertyFloat();
        combaOffset = new GameValuePropertyFloat();
    }
}
