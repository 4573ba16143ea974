using UnityEngine;

public class OscillateScale : MonoBehaviour
{
    //If true TimeSinceStart, if false TimeSinceLevelLoad
    public bool guiTime = false;

    //Defaults to zero, if it set to true we add a random value to the time (helps in scenes where many nodes use this script)
    public bool randomTimeOffset = false;

    //What the scale should be multiplied with when the value is at the maximum value of the oscillation
    public Vector3 axis = new Vector3(1,1,1);

    //The amplitude of the sin oscillation with which the node is scaled
    public float amplitude = 1;

    //The frequency of the sin oscillation with which the node is scaled
    public float frequency = 1;


    private Transform trans;
    private Vector3 originalScale;
    private float timeCounter = 0;

    void Awake()
    {
        trans = transform;
        originalScale = trans.localScale;
        timeCounter = randomTimeOffset ? Random.value * Mathf.PI * 2 : 0;
    }

    void Update()
    {
        timeCounter += guiTime ? Time.unscaledDeltaTime : Time.deltaTime;
        trans.localScale = originalScale + axis*amplitude* Mathf.Cos(timeCounter*Mathf.PI*2* frequency);
    }

    public void Reset()
    {
        trans.localScale = originalScale;
        timeCounter = randomTimeOffset ? Random.value * Mathf.PI * 2 : 0;
    }
}
