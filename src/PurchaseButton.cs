/*
 * One store entry for a Unity IAP product. SetProduct copies the product's id, localized
 * description and price, and shows only the icon whose index IAPManager assigns to that id. Click
 * starts a purchase of the stored id.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class PurchaseButton : MonoBehaviour 
{
	public Text title;
	public Text price;
    public Image[] purchaseIcons;
	public string productID;

	public void SetProduct(Product p)
	{
		productID = p.definition.id;
		title.text = p.metadata.localizedDescription;
		price.text = p.metadata.localizedPriceString;

        int ind = IAPManager.Instance.GetPurchaseIconIndex(productID);
        // Only the icon at the matching index is active; if the array has fewer entries than that
        // index, no icon shows.
        for(int i = 0; i < purchaseIcons.Length; i++)
        {
            purchaseIcons[i].gameObject.SetActive(i == ind);
        }
    }

	public void Click()
	{
		IAPManager.Instance.Purchase(productID);
	}
}
