/*
 * Shows the combo as "X" plus the number, or shows the max label instead when the combo equals
 * GameManager.MAX_COMBO. The number text is updated even while hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class PerfectComboUIController : MonoBehaviour
{
    public Text numberMeter;
    public Text maxMeter;
    public void SetComboNumber(int combo)
    {
        maxMeter.gameObject.SetActive(combo == GameManager.MAX_COMBO);
        numberMeter.gameObject.SetActive(combo != GameManager.MAX_COMBO);

        numberMeter.text = "X" + combo;

    }


}
