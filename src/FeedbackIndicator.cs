/*
 * Shows a short tap-rating popup, either excellent with a combo count or good, and destroys the
 * popup after one second.
 */
using UnityEngine;

public class FeedbackIndicator : MonoBehaviour
{

    public GameObject excelent, good,coin;
    public void Awake()
    {
        
        excelent.SetActive(false);
        good.SetActive(false);
    }

    public void ShowExcelent(int combo)
    {
        // coin is optional; it is shown only for an excellent rating.
        if (coin)
        {
            coin.SetActive(true);
        }
        excelent.SetActive(true);
        // The text shows combo plus one, so combo 0 shows 1.
        excelent.GetComponent<LocalizedText>().SetValues(combo +1);        
        good.SetActive(false);
        GameObject.Destroy(gameObject, 1);
        
    }
    public void ShowGood()
    {
        if (coin)
        {
            coin.SetActive(false);
        }
        excelent.SetActive(false);
        good.SetActive(true);
        good.GetComponent<LocalizedText>().SetValues(1);
        GameObject.Destroy(gameObject, 1);
    }
}
