using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// In-app purchases of the bank's donations. Registers the consumables "button25", "button50" and
/// "button100" with the store and raises OnPurchaseConsumable when one is paid for.
/// </summary>
public class PurchaseManager : MonoBehaviour, IStoreListener
{
    public delegate void OnSuccessConsumable(PurchaseEventArgs args);
    /// <summary>
    /// Bank subscribes here and cuts the debt by the product id.
    /// </summary>
    public static event OnSuccessConsumable OnPurchaseConsumable;

    private IStoreController storeController;

    // Id товаров, одинаковые с теми, что обрабатывает Bank
    private string[] consumables = { "button25", "button50", "button100" };

    private void Awake()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (string id in consumables)
        {
            builder.AddProduct(id, ProductType.Consumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Покупка товара по id
    /// </summary>
    public void BuyConsumable(string id)
    {
        if (storeController == null)
        {
            Debug.Log("Store is not initialized");
            return;
        }
        Product product = storeController.products.WithID(id);
        if (product != null && product.availableToPurchase)
        {
            storeController.InitiatePurchase(product);
        }
        else
        {
            Debug.Log("Product " + id + " is not available");
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
        Debug.Log("Store initialized");
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("Store initialization failed: " + error);
    }

    /// <summary>
    /// The store calls this only for a paid purchase; the donation is granted through the event.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (OnPurchaseConsumable != null)
        {
            OnPurchaseConsumable(args);
        }
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        Debug.Log("Purchase of " + product.definition.id + " failed: " + reason);
    }
}
