/*
 * Fills Grid with one button per entry of listItems and handles purchases. A press compares the
 * player's money with the item's price. If the money is enough, it increments a purchase count
 * stored in PlayerPrefs under the item's name, calls Magazin_Buy on the player manager and shows a
 * "Kupleno" message through the animators. Otherwise it also calls Magazin_Buy and shows a
 * different message. Enabling and disabling the shop fire opposite triggers on the abilities and
 * level panels, and enabling also sets the camera component's dreg flag to false.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class Inventar_magazin : MonoBehaviour
{
    [SerializeField] public Text AnimationTextPokupki;
    public GameObject AnimationDec;

    [SerializeField] private GameObject playerSettings;
    [SerializeField] private GameObject camera;

    public Button itemPrefab;
    public GameObject Grid;
    public List<item> listItems;
    private string res;
    [SerializeField] private GameObject abilitiesPanel;
    [SerializeField] private GameObject levelPanel;

    void Start()
    {
        // Without a Grid no buttons are created.
        if (Grid != null)
        {
            CreateList();
        }
    }

    private void OnEnable()
    {
        camera.GetComponent<Camera_resolution>().dreg = false;
        abilitiesPanel.GetComponent<Animator>().SetTrigger("Up");
        levelPanel.GetComponent<Animator>().SetTrigger("D");
    }

    private void OnDisable()
    {
        abilitiesPanel.GetComponent<Animator>().SetTrigger("Down");
        levelPanel.GetComponent<Animator>().SetTrigger("U");
    }

    void CreateList()
    {
        foreach (item item in listItems)
        {
            // Each button's Item_magazin_produkt gets the item's texts and image, and its numeric
            // Price holds the price that ButtonOnPress checks.
            Button button = Instantiate(itemPrefab);
            Item_magazin_produkt productionOfScript = button.GetComponent<Item_magazin_produkt>();
            productionOfScript.name.text = item.name;
            productionOfScript.image.sprite = item.avatar;
            productionOfScript.Сharacteristic.text = item.characteristick;
            productionOfScript.price.text = "Price " + item.price.ToString();
            productionOfScript.Price = item.price;
            button.transform.SetParent(Grid.transform, false);
            // The lambda captures this iteration's button, so each press passes its own.
            button.onClick.AddListener(() => { ButtonOnPress(button); });
        }
    }

    void ButtonOnPress(Button btn)
    {
        float playerMoney = playerSettings.GetComponent<PlayerManagerInc>().money;
        // Strictly greater: with 50 money and a price of 50, the purchase is refused.
        if ((playerMoney - btn.GetComponent<Item_magazin_produkt>().Price) > 0)
        {
            string buyedTexasdt = btn.GetComponent<Item_magazin_produkt>().name.text;
            if (PlayerPrefs.HasKey(buyedTexasdt))
            {
                // The stored value is the name followed by the count. For a name "Apple" stored as
                // "Apple3", Substring(5) gives "3" and the new value is "Apple4". Int32.Parse
                // throws if that suffix is not a number.
                string ai = PlayerPrefs.GetString(buyedTexasdt);
                int howMuchSym = buyedTexasdt.Length;
                int count = Int32.Parse(ai.Substring(howMuchSym));
                count++;
                string newValue = buyedTexasdt + count;
                PlayerPrefs.SetString(buyedTexasdt, newValue);
                
            }
            else
            {
                // The first purchase stores the name followed by 1.
                string newValue = buyedTexasdt + 1;
                PlayerPrefs.SetString(buyedTexasdt, newValue);
            }
            playerSettings.GetComponent<PlayerManagerInc>().Magazin_Buy(btn.GetComponent<Item_magazin_produkt>().Price);
            res = string.Empty;
            res = "Kupleno " + buyedTexasdt;
            AnimaDec();
        }
        else
        {
            playerSettings.GetComponent<PlayerManagerInc>().Magazin_Buy(btn.GetComponent<Item_magazin_produkt>().Price);
            res = string.Empty;
            res = "Nima koshtiv";
            AnimaDec();
        }
    }

    /// <summary>
    /// The message in res must be set before this is called.
    /// </summary>
    void AnimaDec()
    {
        AnimationDec.GetComponent<Animator>().SetTrigger("Y");
        AnimationTextPokupki.text = res;
        AnimationTextPokupki.GetComponent<Animator>().SetTrigger("Y");
    }
}
