/*
 * Serializable tap-challenge settings, each a value with a variance: where the tap point appears,
 * how long the tap window lasts, how long the location shows, and how many taps are needed.
 */
using UnityEngine;

[System.Serializable]
public class TapProperties : ConfigurationObject
{
    [SerializeField]
    public string templateID;
    [SerializeField]
    public GameValuePropertyVector2 tapPointPosition;
    [SerializeField]
    public GameValuePropertyFloat tapTimeWindow;
    [SerializeField]
    public GameValuePropertyFloat tapShowLocationTime;
    [SerializeField]
    public GameValuePropertyInt tapAmmount;

    /// <summary>
    /// The two times get no variance, so their samples are exactly 0.5 and 1. The tap point varies
    /// by up to 0.2 on each axis around (0.5, 0.3).
    /// </summary>
    public void CreateDummyData()
    {
        tapPointPosition = new GameValuePropertyVector2();
        tapPointPosition.value = new Vector2(0.5f, 0.3f);
        tapPointPosition.variance = new Vector2(0.2f, 0.2f);
        tapTimeWindow = new GameValuePropertyFloat();
        tapTimeWindow.value = 0.5f;
        tapShowLocationTime = new GameValuePropertyFloat();
        tapShowLocationTime.value = 1;
    }
}
