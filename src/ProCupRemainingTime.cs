using UnityEngine;
using UnityEngine.UI;

public class ProCupRemainingTime : MonoBehaviour
{
    Text target;
    void Start()
    {
        target = GetComponent<Text>();
    }

    // Update is called once per frame
    public void Update()
    {
        target.text = UserInventory.GetCurrentProCup().GetRemainingTime();
    }
}
