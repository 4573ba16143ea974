using UnityEngine;
using UnityEngine.UI;

public class CoinCounterController : MonoBehaviour {

    public Text target;
    // Update is called once per frame
    public void Update () {

        target.text = UserInventory.GetSoftCurrency().ToString();
	}
}
