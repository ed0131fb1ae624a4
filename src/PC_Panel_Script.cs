/*
 * Drives a PC screen with five tabs (genius, inteligense, rhyming, diction, bank) stacked as
 * CanvasGroups, where only one is visible and clickable at a time. Tab buttons pass their own
 * GameObject name to Svichering, which shows the matching tab and stores its key under the
 * PlayerPrefs key "Tab_saves". Every time the panel is enabled, StartMenu reopens the saved tab,
 * or locks the panel on the bank tab once the PlayerManagerInc Energy and healthPoints are both
 * zero or below. Activation closes the panel again and hands control back to the camera and the
 * Butman button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;
using System;
using Random = UnityEngine.Random;
using UnityEngine.AI;

public class PC_Panel_Script : MonoBehaviour
{
    /// <summary>
    /// Key of the current tab ("Tab1" to "Tab5"); it is written to PlayerPrefs on every tab change.
    /// </summary>
    private string saves;
    [SerializeField] private Text header;
    [SerializeField] private HomeSpriteChanger hsc;
    [SerializeField] private Button Exit;
    [SerializeField] private GameObject btn;

    [Header("TabButtons")]
    public Button Tab_Inteligense;
    public Button Tab_Genius;
    public Button Tab_Rhyming;
    public Button Tab_Diction;
    public Button Tab_Bank;

    [Header("Tabs")]
    [SerializeField] private GameObject genius;
    [SerializeField] private GameObject inteligense;
    [SerializeField] private GameObject rhyming;
    [SerializeField] private GameObject diction;
    [SerializeField] private GameObject bank;

    [Header("Panels")]
    [SerializeField] private GameObject camera;
    [SerializeField] private GameObject playerManager;
    [SerializeField] private GameObject Genius;

    // Start is called before the first frame update
    void Start()
    {
        // Start adds these listeners only once, so toggling the panel off and on does not stack
        // duplicate handlers.
        Exit.onClick.AddListener(delegate { Activation(); });
        Tab_Genius.onClick.AddListener(delegate { Selector(Tab_Genius); });
        Tab_Inteligense.onClick.AddListener(delegate { Selector(Tab_Inteligense); });
        Tab_Rhyming.onClick.AddListener(delegate { Selector(Tab_Rhyming); });
        Tab_Diction.onClick.AddListener(delegate { Selector(Tab_Diction); });
        Tab_Bank.onClick.AddListener(delegate { Selector(Tab_Bank); });

        // Unity calls OnEnable before Start, so on the first activation StartMenu runs twice; both
        // runs reach the same tab.
        StartMenu();
    }


    private void OnEnable()
    {
        StartMenu();
        // Clears the Camera_resolution dreg flag while the panel is open; Activation sets it back
        // to true on close.
        camera.GetComponent<Camera_resolution>().dreg = false;
        Exit.gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Closes the panel when called while it is open. SaveReading runs first, before this object
    /// deactivates itself, and the Exit button is hidden again to match OnEnable.
    /// </summary>
    public void Activation()
    {
        Debug.Log("NahuyNahuyNahuyNahuyNahuyNahuyNahuyNahuyNahuyNahuyNahuy");
        Genius.GetComponent<Genius_Script>().SaveReading();
        gameObject.SetActive(!gameObject.activeSelf);
        btn.GetComponent<Butman>().StateChangerPC();
        camera.GetComponent<Camera_resolution>().dreg = true;
        Exit.gameObject.SetActive(false);
    }

    void Selector(Button current)
    {
        // Selection depends on the button's GameObject name, not its label. A button must be named
        // "Tab1" to "Tab5", or Svichering falls through to default and nothing changes.
        Svichering(current.name);
    }

    /// <summary>
    /// Picks the opening tab from two stats. Both positive and a saved tab restores that tab. Both
    /// positive with no save shows genius and saves "Tab1". Both zero or below locks the panel. One
    /// positive and one not only logs and leaves the tabs as they were.
    /// </summary>
    void StartMenu()
    {
        if (PlayerPrefs.HasKey("Tab_saves") && playerManager.GetComponent<PlayerManagerInc>().Energy > 0 && playerManager.GetComponent<PlayerManagerInc>().healthPoints > 0)
        {
            // Reads into a local variable, so the saves field keeps its old value until Svichering
            // assigns it.
            var saves = PlayerPrefs.GetString("Tab_saves");
            Svichering(saves);
        }
        else if(playerManager.GetComponent<PlayerManagerInc>().Energy > 0 && playerManager.GetComponent<PlayerManagerInc>().healthPoints > 0)
        {
            header.text = "Wits";
            genius.GetComponent<CanvasGroup>().alpha = 1; genius.transform.SetAsLastSibling(); print("1");
            inteligense.GetComponent<CanvasGroup>().alpha = 0;
            rhyming.GetComponent<CanvasGroup>().alpha = 0;
            diction.GetComponent<CanvasGroup>().alpha = 0;
            bank.GetComponent<CanvasGroup>().alpha = 0;

            genius.GetComponent<CanvasGroup>().blocksRaycasts = true;
            inteligense.GetComponent<CanvasGroup>().blocksRaycasts = false;
            rhyming.GetComponent<CanvasGroup>().blocksRaycasts = false;
            diction.GetComponent<CanvasGroup>().blocksRaycasts = false;
            bank.GetComponent<CanvasGroup>().blocksRaycasts = false;
            saves = "Tab1";
            PlayerPrefs.SetString("Tab_saves", saves);
        }
        else if (playerManager.GetComponent<PlayerManagerInc>().Energy <= 0 && playerManager.GetComponent<PlayerManagerInc>().healthPoints <= 0)
        {
            Debug.Log("Block");
            ZablocheniyaFunk();
        }
        else
        {
            Debug.Log("hernya");
        }
    }

    /// <summary>
    /// Each case sets the header, raises the chosen tab's alpha to 1 and its other four to 0, and
    /// turns on blocksRaycasts only for that tab. This keeps hidden tabs from catching clicks meant
    /// for the visible one. The chosen tab is then saved.
    /// </summary>
    void Svichering(string input)
    {
        switch (input)
        {
            case "Tab1":
                header.text = "Ум";
                // SetAsLastSibling moves the tab to the end of its parent's children, so it draws
                // above the other tabs.
                genius.GetComponent<CanvasGroup>().alpha = 1; genius.transform.SetAsLastSibling();
                inteligense.GetComponent<CanvasGroup>().alpha = 0;
                rhyming.GetComponent<CanvasGroup>().alpha = 0;
                diction.GetComponent<CanvasGroup>().alpha = 0;
                bank.GetComponent<CanvasGroup>().alpha = 0;

                genius.GetComponent<CanvasGroup>().blocksRaycasts = true;
                inteligense.GetComponent<CanvasGroup>().blocksRaycasts = false;
                rhyming.GetComponent<CanvasGroup>().blocksRaycasts = false;
                diction.GetComponent<CanvasGroup>().blocksRaycasts = false;
                bank.GetComponent<CanvasGroup>().blocksRaycasts = false;

                saves = "Tab1";
                PlayerPrefs.SetString("Tab_saves", saves);

                break;

            case "Tab2":
                header.text = "ТалЭнт";
                inteligense.transform.SetAsLastSibling();
                genius.GetComponent<CanvasGroup>().alpha = 0;
                inteligense.GetComponent<CanvasGroup>().alpha = 1;

                rhyming.GetComponent<CanvasGroup>().alpha = 0;
                diction.GetComponent<CanvasGroup>().alpha = 0;
                bank.GetComponent<CanvasGroup>().alpha = 0;

                genius.GetComponent<CanvasGroup>().blocksRaycasts = false;
                inteligense.GetComponent<CanvasGroup>().blocksRaycasts = true;
                rhyming.GetComponent<CanvasGroup>().blocksRaycasts = false;
                diction.GetComponent<CanvasGroup>().blocksRaycasts = false;
                bank.GetComponent<CanvasGroup>().blocksRaycasts = false;

                saves = "Tab2";
                PlayerPrefs.SetString("Tab_saves", saves);

                break;

            case "Tab3":
                header.text = "СлЭнг";
                rhyming.transform.SetAsLastSibling();
                genius.GetComponent<CanvasGroup>().alpha = 0;
                inteligense.GetComponent<CanvasGroup>().alpha = 0;
                rhyming.GetComponent<CanvasGroup>().alpha = 1;

                diction.GetComponent<CanvasGroup>().alpha = 0;
                bank.GetComponent<CanvasGroup>().alpha = 0;

                genius.GetComponent<CanvasGroup>().blocksRaycasts = false;
                inteligense.GetComponent<CanvasGroup>().blocksRaycasts = false;
                rhyming.GetComponent<CanvasGroup>().blocksRaycasts = true;
                diction.GetComponent<CanvasGroup>().blocksRaycasts = false;
                bank.GetComponent<CanvasGroup>().blocksRaycasts = false;

                saves = "Tab3";
                PlayerPrefs.SetString("Tab_saves", saves);

                break;

            case "Tab4":
                header.text = "Стайл";
                diction.transform.SetAsLastSibling();
                genius.GetComponent<CanvasGroup>().alpha = 0;
                inteligense.GetComponent<CanvasGroup>().alpha = 0;
                rhyming.GetComponent<CanvasGroup>().alpha = 0;
                diction.GetComponent<CanvasGroup>().alpha = 1;
                bank.GetComponent<CanvasGroup>().alpha = 0;

                genius.GetComponent<CanvasGroup>().blocksRaycasts = false;
                inteligense.GetComponent<CanvasGroup>().blocksRaycasts = false;
                rhyming.GetComponent<CanvasGroup>().blocksRaycasts = false;
                diction.GetComponent<CanvasGroup>().blocksRaycasts = true;
                bank.GetComponent<CanvasGroup>().blocksRaycasts = false;

                saves = "Tab4";
                PlayerPrefs.SetString("Tab_saves", saves);

                break;

            case "Tab5":
                header.text = "Бенк";
                bank.transform.SetAsLastSibling();
                genius.GetComponent<CanvasGroup>().alpha = 0;
                inteligense.GetComponent<CanvasGroup>().alpha = 0;
                rhyming.GetComponent<CanvasGroup>().alpha = 0;
                bank.GetComponent<CanvasGroup>().alpha = 1;
                diction.GetComponent<CanvasGroup>().alpha = 0;

                genius.GetComponent<CanvasGroup>().blocksRaycasts = false;
                inteligense.GetComponent<CanvasGroup>().blocksRaycasts = false;
                rhyming.GetComponent<CanvasGroup>().blocksRaycasts = false;
                diction.GetComponent<CanvasGroup>().blocksRaycasts = false;
                bank.GetComponent<CanvasGroup>().blocksRaycasts = true;

                saves = "Tab5";
                PlayerPrefs.SetString("Tab_saves", saves);

                break;

            // Any unknown key, such as a corrupted "Tab_saves" value, leaves the UI and saved
            // state as they are.
            default:
                break;
        }
    }

    /// <summary>
    /// Locks the panel on the bank tab. Disabling the Button components on four tabs stops their
    /// clicks. Tab_Bank and Exit stay usable.
    /// </summary>
    public void ZablocheniyaFunk()
    {
        Tab_Inteligense.enabled = false;
        Tab_Genius.enabled = false;
        Tab_Rhyming.enabled = false;
        Tab_Diction.enabled = false;

        header.text = "Бенк";
        bank.transform.SetAsLastSibling();
        genius.GetComponent<CanvasGroup>().alpha = 0;
        inteligense.GetComponent<CanvasGroup>().alpha = 0;
        rhyming.GetComponent<CanvasGroup>().alpha = 0;
        bank.GetComponent<CanvasGroup>().alpha = 1;
        diction.GetComponent<CanvasGroup>().alpha = 0;

        genius.GetComponent<CanvasGroup>().blocksRaycasts = false;
        inteligense.GetComponent<CanvasGroup>().blocksRaycasts = false;
        rhyming.GetComponent<CanvasGroup>().blocksRaycasts = false;
        diction.GetComponent<CanvasGroup>().blocksRaycasts = false;
        bank.GetComponent<CanvasGroup>().blocksRaycasts = true;

        saves = "Tab5";

        PlayerPrefs.SetString("Tab_saves", saves);
        // The "wasZablocheno" key records that the lock happened. RozblocheniyaFunk deletes it.
        PlayerPrefs.SetString("wasZablocheno", "Da");
    }

    /// <summary>
    /// Reverses ZablocheniyaFunk. It re-enables the four tab buttons, returns to the genius tab,
    /// saves "Tab1" and removes the lock key.
    /// </summary>
    public void RozblocheniyaFunk()
    {
        Tab_Inteligense.enabled = true;
        Tab_Genius.enabled = true;
        Tab_Rhyming.enabled = true;
        Tab_Diction.enabled = true;

        header.text = "Wits";
        genius.GetComponent<CanvasGroup>().alpha = 1; genius.transform.SetAsLastSibling(); print("1");
        inteligense.GetComponent<CanvasGroup>().alpha = 0;
        rhyming.GetComponent<CanvasGroup>().alpha = 0;
        diction.GetComponent<CanvasGroup>().alpha = 0;
        bank.GetComponent<CanvasGroup>().alpha = 0;

        genius.GetComponent<CanvasGroup>().blocksRaycasts = true;
        inteligense.GetComponent<CanvasGroup>().blocksRaycasts = false;
        rhyming.GetComponent<CanvasGroup>().blocksRaycasts = false;
        diction.GetComponent<CanvasGroup>().blocksRaycasts = false;
        bank.GetComponent<CanvasGroup>().blocksRaycasts = false;
        saves = "Tab1";

        PlayerPrefs.SetString("Tab_saves", saves);
        PlayerPrefs.DeleteKey("wasZablocheno");
    }
}
