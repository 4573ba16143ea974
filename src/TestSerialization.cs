using UnityEngine;

public class TestSerialization : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Logs a placeholder mission as formatted JSON to check what serialization produces.
        MissionProperties m = new MissionProperties();
        m.CreateDummyData();
        Debug.Log(JsonUtility.ToJson(m, true));
    }

    // Update is called once per frame
    void Update()
    {

    }
}
