/*
 * A Unity IAP store listener. Awake registers three consumable coin-bag products and starts
 * initialization, and OnInitialized keeps the controller. Until then, Purchase only logs and
 * IsAvailable returns false. A completed purchase is credited by taking the digits from the
 * product's localized description and granting that many coins, shown first on the StoreUI.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPManager : MonoBehaviour, IStoreListener 
{
    private IStoreController controller;
    private IExtensionProvider extensions;
	
	private static IAPManager instance;
	public static IAPManager Instance
	{
		get 
		{ 
			// The instance is found in the scene on first use and cached; the result is null if no
			// instance exists.
			if(instance == null)
				instance = FindObjectOfType<IAPManager>();

			return instance;
		}
	}

	internal IEnumerable<Product> GetProducts()
	{
		// Call this only after IsAvailable is true, because controller is null until OnInitialized
		// runs.
		return controller.products.all;
	}

    public void Purchase(string id)
    {
	    if (controller == null)
	    {
	        Debug.Log("################### IAPManager not initialized");		
	    }
	    else
	    {
            controller.InitiatePurchase(id);
	    }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        this.controller = controller;
        this.extensions = extensions;
        Debug.Log("################### IAPManager initialization succeeded");
    }

    public bool IsAvailable()
    {
        return controller != null;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("################### IAPManager initialization failed because " + error);
    }

    void Awake()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct("com.telbera.messitap.inapp.coinbag1", ProductType.Consumable);
        builder.AddProduct("com.telbera.messitap.inapp.coinbag2", ProductType.Consumable);
        builder.AddProduct("com.telbera.messitap.inapp.coinbag3", ProductType.Consumable);
        UnityPurchasing.Initialize(this, builder);
    }

    
    /// <summary>
    /// The first coin bag maps to 0 and the second to 1; any other id, including the third bag,
    /// maps to 2.
    /// </summary>
    public int GetPurchaseIconIndex(string id)
    {
        switch(id)
        {
            case "com.telbera.messitap.inapp.coinbag1": return 0;
            case "com.telbera.messitap.inapp.coinbag2": return 1;
        }

        return 2;
    }
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        Debug.Log("############### purchase of " + e.purchasedProduct.definition.id + " succeeded");
        string productDescription = e.purchasedProduct.metadata.localizedDescription;
        // Every non-digit is removed, so the description "Bag of 1,500 coins" becomes "1500" and
        // grants 1500 coins. A description with no digits grants 0.
        string productDescriptionCoins = System.Text.RegularExpressions.Regex.Replace(productDescription, @"[^0-9]", "");
        // If no coins are in productDescriptionCoins, make it 0
        if (productDescriptionCoins.Length == 0)
            productDescriptionCoins = "0";
        int ammnt = int.Parse(productDescriptionCoins);
        GiveCoins(ammnt);


        // Complete tells Unity IAP the purchase is finished, so it is not delivered again.
        return PurchaseProcessingResult.Complete;
    }

    public void GiveCoins(int cant)
    {
        // The StoreUI is looked up in the scene and shows the amount before it is added to the
        // soft currency.
        FindObjectOfType<StoreUI>().ShowPurchase(cant);
        UserInventory.GainSoftCurrency(cant);

    }

    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        Debug.Log($"################# purchase of {i.definition.id} failed because " + p);
    }
}
