/*
 * Keeps a dolg amount stored in PlayerPrefs under "Dolg" and shows it in the Dolg text. GetMoney
 * adds a requested amount plus a fixed surcharge to dolg and passes the amount to the player's
 * PlayerManagerInc, unless dolg is already above 550, in which case a warning replaces the text
 * for a moment. Consumable purchases reported by PurchaseManager cut dolg by 25%, 50% or to zero,
 * depending on product id. Each change is saved and redrawn at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class Bank : MonoBehaviour
{
    [SerializeField] private Text Dolg;
    [SerializeField] private Button Get25, Get50, Get100, Donate30, Donate50, Donate100;
    private float dolg;
    [SerializeField] private GameObject player;

    private void Start()
    {
        PurchaseManager.OnPurchaseConsumable += PurchaseManager_OnPurchaseConsumable;
    }

    void OnEnable()
    {
        if (PlayerPrefs.HasKey("Dolg"))
        {
            dolg = PlayerPrefs.GetFloat("Dolg");
        }
        else
        {
            dolg = 0;
            
        }
        // The "F" format gives two decimals, so 26.25 shows as "26.25$".
        Dolg.text = dolg.ToString("F") + "$";  
    }

    
    public void GetMoney(int money)
    {
        float MoneyWithPercent = 0;
        switch(money)
        {
            case 25:
                // 25 at 5% becomes 26.25; 50 at 3% becomes 51.5; 100 at 1% becomes 101.
                MoneyWithPercent = money + (money * 5 / 100.0f);
                break;
            case 50:
                MoneyWithPercent = money + (money * 3 / 100.0f);
                break;
            case 100:
                MoneyWithPercent = money + (money * 1 / 100.0f);
                break;

        }

        // The cap is tested before adding, so a request made at exactly 550 still goes through,
        // e.g. 550 + 101 = 651.
        if (dolg <= 550)
        {
            dolg += MoneyWithPercent;
            // The player receives the plain amount; only dolg carries the surcharge.
            player.GetComponent<PlayerManagerInc>().SetMoney(money);
            Dolg.text = dolg.ToString("F") + "$";
            PlayerPrefs.SetFloat("Dolg", dolg);
        }
        else
        {
            StartCoroutine(Werning(dolg.ToString("F") + "$", Dolg));
        }
        
    }

    /// <summary>
    /// Shows a fixed message in the given text, counts 1.5 seconds of frame time down, then puts
    /// the given string back; the loop ends once T is no longer positive.
    /// </summary>
    IEnumerator Werning(string String, Text text)
    {
        Debug.Log("l can");
        float T = 1.5f;
        text.text = "Слишкм мног долж!";
        while (T > 0)
        {
            T -= Time.deltaTime;
            if(T <= 0)
            {
                text.text = String;
                StopCoroutine(Werning(String, text));
            }
            yield return new WaitForEndOfFrame();
        }
    }

    public void Donate30Funk()
    {
        if (dolg > 0)
        {
            // Cuts a quarter, e.g. 200 becomes 150; a zero or negative dolg is set to 0 instead.
            dolg -= dolg * 25 / 100.0f;
            PlayerPrefs.SetFloat("Dolg", dolg);
            Dolg.text = dolg.ToString("F") + "$";
        }
        else
        {
            dolg = 0;
            PlayerPrefs.SetFloat("Dolg", dolg);
            Dolg.text = dolg.ToString("F") + "$";
        }
    }

    public void Donate50Funk()
    {
        if (dolg > 0)
        {
            // Halves dolg, e.g. 200 becomes 100.
            dolg -= dolg * 50 / 100.0f;
            PlayerPrefs.SetFloat("Dolg", dolg);
            Dolg.text = dolg.ToString("F") + "$";
        }
        else
        {
            dolg = 0;
            PlayerPrefs.SetFloat("Dolg", dolg);
            Dolg.text = dolg.ToString("F") + "$";
        }
    }

    public void Donate100Funk()
    {
        dolg = 0;
        PlayerPrefs.SetFloat("Dolg", dolg);
        Dolg.text = dolg.ToString("F") + "$";
    }

    void PurchaseManager_OnPurchaseConsumable(PurchaseEventArgs args)
    {
        // Product ids map to the three cuts; any other id is ignored.
        switch (args.purchasedProduct.definition.id)
        {
            case "button25":
                Debug.Log("Kupil vrode 30 rubley");
                Donate30Funk();
                break;
            case "button50":
                Debug.Log("Kupil vrode 50 rubley");
                Donate50Funk();
                break;
            case "button100":
                Debug.Log("Kupil vrode 100 rubley");
                Donate100Funk();
                break;
            default:
                break;
        }
    }

}
