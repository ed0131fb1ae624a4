/*
 * Shows the fridge contents as a grid of buttons, one per product whose name is saved in
 * PlayerPrefs. Each button takes its description, sprite and gains from the shop inventory entry
 * at the same index. Opening the panel turns camera dragging off and rebuilds the grid. Clicking
 * an item feeds the player through Holodilnik_Item_Klick if health is below 100. It then lowers
 * the saved count, removing the key and button at the last unit. The Exit button closes the panel
 * and notifies butman.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Refregarator : MonoBehaviour
{
    [SerializeField]
    GameObject camera;

    [SerializeField]
    private Button Exit;
    /// <summary>
    /// Each name is both a PlayerPrefs key and, by its index, the entry read from the shop's
    /// listItems, so the two lists must keep the same order.
    /// </summary>
    List<string> names = new List<string>()
    {
        "Яжка",
        "Ссй Кала",
        "PЭpSi",
        "Бяршнк",
        "Чпсны",
        "Pззa"
    };
    public Button itemButtonPrefab;

    public GameObject gridContent;

    public Butman butman;

    public Text emptyHolodilnik;

    List<string> foundedNames;

    bool Has_Saved;
    
    public GameObject player;

    public GameObject magazin; 

    private void Start()
    {
        // Exit runs two listeners in the order added: first toggle this panel, then notify butman.
        Exit.onClick.AddListener(delegate { Activation(); });

        Exit.onClick.AddListener(delegate { butman.StateChangerHolodilnik(); });
    }

    private void OnEnable()
    {
        // Camera dragging is off while the fridge is open; Activation turns it back on.
        camera.GetComponent<Camera_resolution>().dreg = false;
        Inspection();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            Debug.Log(gridContent.transform.childCount);
        }
    }

    public void Activation()
    {
        camera.GetComponent<Camera_resolution>().dreg = true;
        // Toggles visibility; when the panel is shown again, OnEnable rebuilds the list.
        this.gameObject.SetActive(!this.gameObject.activeSelf);
    }

    void CreateListOfItmes()
    {
        // Destroy is deferred to the frame's end, so childCount and the indices stay fixed during
        // this loop.
        for (int i = 0; i < gridContent.transform.childCount; i++)
        {
            Destroy(gridContent.transform.GetChild(i).gameObject);
        }
        emptyHolodilnik.gameObject.SetActive(false);
        Inventar_magazin Inv = magazin.GetComponent<Inventar_magazin>();

        for (int i = 0; i < names.Count; i++)
        {
            
                if (PlayerPrefs.HasKey(names[i]))
                {

                    Button itemButton = Instantiate(itemButtonPrefab);
                    Item_Holodilnik_home_produkt item = itemButton.GetComponent<Item_Holodilnik_home_produkt>();
                    // Component.name renames the button's GameObject to the key, which OnItemClick
                    // uses to update PlayerPrefs.
                    item.name = names[i];
                    item.nameOfItem.text = names[i];
                    item.description.text = "Description: " + Inv.listItems[i].characteristick;
                    item.imageOfItem.sprite = Inv.listItems[i].avatar;
                    item.IncHP = Inv.listItems[i].incHP;
                    item.incEnergy = Inv.listItems[i].incEnergy;

                    string savedValue = PlayerPrefs.GetString(names[i]);
                    int nameLength = names[i].Length;
                    // The saved value is the name followed by the count, so the name plus "3"
                    // parses to 3; int.Parse throws if the rest is not a number.
                    int quantiny = int.Parse(savedValue.Substring(nameLength));
                    item.quantiny.text = "Квантити: " + quantiny;
                    item.quantity = quantiny;

                    itemButton.transform.SetParent(gridContent.transform, false);
                    // itemButton is declared inside the loop, so each listener captures its own
                    // button.
                    itemButton.onClick.AddListener(() => { OnItemClick(itemButton); });
                }
            }

        }

    void OnItemClick(Button itemButton)
    {
      
            // Items are used only while health is below 100, even when energy is low.
            if (player.GetComponent<PlayerManagerInc>().healthPoints < 100)
        {
            Item_Holodilnik_home_produkt item = itemButton.GetComponent<Item_Holodilnik_home_produkt>();
            player.GetComponent<PlayerManagerInc>().Holodilnik_Item_Klick(item.IncHP, item.incEnergy);
            if (item.quantity <= 1)
            {
                PlayerPrefs.DeleteKey(itemButton.name);
                // Destroy waits for the frame's end, so the button leaves the grid before the count below.
                itemButton.transform.SetParent(null);
                Destroy(itemButton.gameObject);
            }
            else
            {
                item.quantity--;
                // Rewritten in the same name-plus-count form that CreateListOfItmes parses.
                string savedValue = itemButton.name + item.quantity;
                item.quantiny.text = "Квантити: " + item.quantity;
                PlayerPrefs.SetString(itemButton.name, savedValue);
            }
            if (gridContent.transform.childCount <= 0)
            {
                emptyHolodilnik.gameObject.SetActive(true);
            }
        }
    }

    void Inspection()
    {
        // Stops at the first saved name; with none found, Has_Saved ends false and only the empty
        // label is shown.
        for (int i = 0; i < names.Count; i++)
        {
            if (PlayerPrefs.HasKey(names[i]))
            {
                Has_Saved = true;
                break;
            }
            Has_Saved = false;
        }

        if (Has_Saved)
        {
            CreateListOfItmes();
        }
        else { emptyHolodilnik.gameObject.SetActive(true); }
    }
}
