/*
 * Serializable tunable numbers that pair a base value with a variance and return random samples
 * around it, for floats, ints and 2D vectors. The plain GameValueProperty holds the two fields
 * with no sampling.
 */
using UnityEngine;
using System;

[System.Serializable]
public class GameValueProperty
{
    [SerializeField]
    public float value;
    [SerializeField]
    public float variance;
}

[System.Serializable]
public class GameValuePropertyFloat
{
    [SerializeField]
    public float value;
    [SerializeField]
    public float variance;

    public float GetSample()
    {
        // Uniform in [value - variance, value + variance], e.g. 1 ± 0.2 gives 0.8 to 1.2.
        return value + UnityEngine.Random.Range(-variance, variance);
    }
}

[System.Serializable]
public class GameValuePropertyInt
{
    [SerializeField]
    public int value;
    [SerializeField]
    public int variance;

    public int GetSample()
    {
        // The int Range excludes its max, so adding 1 makes both ends reachable: value 3 with
        // variance 1 gives 2, 3 or 4.
        return value + UnityEngine.Random.Range(-variance, variance + 1);
    }
}

[System.Serializable]
public class GameValuePropertyVector2
{
    [SerializeField]
    public Vector2 value;
    [SerializeField]
    public Vector2 variance;

    public Vector2 GetSample()
    {
        // A point in the unit disk scaled per axis, so samples fall inside an ellipse around value
        // with radii variance.x and variance.y.
        Vector2 sample = UnityEngine.Random.insideUnitCircle;
        sample.x *= variance.x;
        sample.y *= variance.y;
        return value + sample;
    }
}
