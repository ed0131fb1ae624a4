/*
 * Runs an opponent-selection menu and the game view that follows it. The player picks an opponent
 * and a tactic, and the menu compares their stats as paired bars with a win-chance line. StartMenu
 * opens the menu only when the PlayerManagerInc Energy and healthPoints are both above 3; it also
 * stops the health cycle and clears the camera's dreg flag. Exit undoes this and resets every
 * selection. ChoisedEnamy and ChoisedTacktic fill the static name and taktikaStr from whichever UI
 * object the EventSystem last selected, and Go proceeds only when both are non-empty. Every click
 * sound comes from the two AudioSources added in Awake.
 */
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Competition_Manager: MonoBehaviour 
{
   // Позиция игрового решения
    public static Vector2 pos = Vector2.zero;
    [SerializeField] private Image myLevel;
    [SerializeField] private Image enamyLevel;
     [SerializeField] private Image myInteligence;
    [SerializeField] private Image enamyInteligence;
     [SerializeField] private Image myGenius;
    [SerializeField] private Image enamyGenius;
     [SerializeField] private Image myRhyming;
    [SerializeField] private Image enamyRhyming;
     [SerializeField] private Image myDiction;
    [SerializeField] private Image enamyDiction;
    /// <summary>
    /// Full-width scale of the stat bars, read from myLevel in Start; BarRenderer sizes every bar
    /// pair relative to it, so it must be captured before any bar is redrawn.
    /// </summary>
    Vector3 startBarSize;
    /// <summary>
    /// Scratch vectors for BarRenderer; only their x is used.
    /// </summary>
    Vector3 currentExpSize1;
    Vector3 currentExpSize2;
    TextAsset spech;
     // Текст вывод правил побед 
    public Text сomparison;
    //атакаЛшка
    public Button attack;
    // кнопка меню
    public Button menu;
    public Button exitMenu;
    public GameObject Game;
    public GameObject Children;
    public GameObject menuPanel;
    public GameObject playerManager;
    /// <summary>
    /// Selected opponent's object name and its resource key under Enamy/; null or empty means
    /// nothing is chosen, which makes Go do nothing.
    /// </summary>
    [HideInInspector]
    public static string name = null;
    /// <summary>
    /// Selected tactic's name; null or empty blocks Go the same way.
    /// </summary>
    [HideInInspector]
    public static string taktikaStr = null;
    /// <summary>
    /// Seconds between spawns in Attack.
    /// </summary>
    float next = 1;
    Enamys enamy;
    public Image[] taktickArray;
    public GameObject parent;
    public Text pojasnenija;
    public Button go;
    public Button nextButton;
    [SerializeField] GameObject mainCamvas;
    [SerializeField] GameObject camera;
    [SerializeField] Button Pause;
    [SerializeField] GameObject pausePanel;
    [SerializeField] Text pricentPobedu;
    // Sounds
    [SerializeField] AudioClip incClip;
    AudioSource incSource;
    [SerializeField] AudioClip decClip;
    AudioSource decSource;
    [SerializeField] GameObject pr;
    [SerializeField] GameObject butmanAnturaj;
    string fileName = "2";
    Color temp = new Color();
    [SerializeField] Scrollbar scrollBar;
    [SerializeField] GameObject panelSchoiseEnamy;

    private void Awake() {
        // 0.035 is the source volume; the 0.25 passed to PlayOneShot later scales on top of it.
        incSource = AddAudio(incClip, false, false, 0.035f);
        decSource = AddAudio(decClip, false, false, 0.035f);
    }

    void Start()
    {
            menu.onClick.AddListener(() => { StartMenu(); });
            exitMenu.onClick.AddListener(() => { Exit();});
            go.onClick.AddListener(() => {Go();});
            Pause.onClick.AddListener(() => {PauseFunk();});
            if (menuPanel.activeSelf)
            {
                menuPanel.SetActive(false);
            }
            pausePanel.SetActive(false);
            Pause.gameObject.SetActive(false);
            RectTransform container = Game.GetComponent<RectTransform>();
            RectTransform atakaButton = attack.GetComponent<RectTransform>();
            // Half the container's bottom edge minus the button's bottom edge, each in its own
            // rect space: a container yMin of -400 and a button yMin of -50 give -200 + 50 = -150.
            pos.y = container.rect.yMin/2 - atakaButton.rect.yMin;
            exitMenu.gameObject.SetActive(false);
            // Taken before any BarRenderer call, while the bar still has its authored scale.
            startBarSize = myLevel.transform.localScale;
            FillTaktickContent();
            pojasnenija.text = string.Empty;
            pojasnenija.text = string.Empty;
            taktikaStr = null;
            pricentPobedu.text = string.Empty;
    }

    /// <summary>
    /// Runs before Start and again on every re-enable, clearing both selections so a stale choice
    /// cannot pass Go's check.
    /// </summary>
    void OnEnable() {
        nextButton.enabled = false;
        name = null;
        taktikaStr = null;
    }

    /// <summary>
    /// Endless coroutine: every `next` seconds it clones the attack button at Game's x and z and
    /// the static pos.y, parented under Children's parent, until it is stopped.
    /// </summary>
    IEnumerator Attack()
    {
        while (true)
        {
            Button Butt = Instantiate(attack, new Vector3(Game.transform.position.x, pos.y, Game.transform.position.z), Quaternion.identity, Children.transform.parent);
            yield return new WaitForSeconds(next);
        }
    }

    private void StartMenu()
    {

        Debug.Log("Stalosya porosya");
        // The pause button is hidden whether or not the menu opens.
        Pause.gameObject.SetActive(false);
        // Both values must be strictly above 3; otherwise the else branch plays the decrease sound
        // and fires the "pop" trigger on pr's Animator instead of opening the menu.
        if(playerManager.GetComponent<PlayerManagerInc>().Energy >3 && playerManager.GetComponent<PlayerManagerInc>().healthPoints > 3) {
            if (!menuPanel.activeSelf)
            {
                Game.SetActive(false);
                menuPanel.SetActive(true);
                menu.gameObject.SetActive(false);
                exitMenu.gameObject.SetActive(true);
            }
            playerManager.GetComponent<PlayerManagerInc>().StopHealthCycle();
            mainCamvas.SetActive(false);
            // With dreg false, DoorClub ignores hover and clicks while the menu is open.
            camera.GetComponent<Camera_resolution>().dreg = false;
            camera.transform.position = new Vector3(4, 0, -10);
            incSource.PlayOneShot(incClip, 0.25f);
        }else {
            decSource.PlayOneShot(decClip, 0.25f);
            pr.GetComponent<Animator>().SetTrigger("pop");
        }

    }

    /// <summary>
    /// Reverses StartMenu: it restarts the health cycle, sets dreg back on Camera.main's
    /// Camera_resolution and shows the main canvas and menu button. It also clears every selection.
    /// Names become empty strings rather than null, and Go rejects both.
    /// </summary>
    public void Exit()
    {
        scrollBar.value = 1;
        menuPanel.SetActive(false);
        Camera.main.GetComponent<Camera_resolution>().dreg = true;
        mainCamvas.SetActive(true);
        playerManager.GetComponent<PlayerManagerInc>().StartHealthCycle();
        exitMenu.gameObject.SetActive(false);
        // Puts the panel back at an x equal to half its own width.
        menuPanel.GetComponent<RectTransform>().localPosition = new Vector2(menuPanel.GetComponent<RectTransform>().rect.width / 2, 0);
        menu.gameObject.SetActive(true);
        name = string.Empty;
        // Passing 1 and 1 draws both bars of each pair at the full start width.
        BarRenderer(myLevel, enamyLevel, 1, 1);
        BarRenderer(myInteligence, enamyInteligence, 1, 1);
        BarRenderer(myGenius, enamyGenius, 1, 1);
        BarRenderer(myRhyming, enamyRhyming, 1, 1);
        BarRenderer(myDiction, enamyDiction, 1, 1);
        enamy = null;
        nextButton.enabled = false;
        сomparison.text = string.Empty;
        pojasnenija.text = string.Empty;
        taktikaStr = string.Empty;
        pricentPobedu.text = string.Empty;
        butmanAnturaj.SetActive(true);
        incSource.PlayOneShot(incClip, 0.25f);
    }

    /// <summary>
    /// Called from an opponent button. The selected object's name becomes name and also locates the
    /// prefab at Resources/Enamy/&lt;name&gt;, whose Enamys component supplies the rival stats. The
    /// button's child Text is copied into the comparison label.
    /// </summary>
    public void ChoisedEnamy() {
        temp.a = 1;
        nextButton.enabled = true;
        EventSystem current = EventSystem.current;
        GameObject choised = current.currentSelectedGameObject;
        name = choised.name;
        
        GameObject choisedEnamy = Resources.Load<GameObject>("Enamy/"+name);
        enamy = choisedEnamy.GetComponent<Enamys>();
        сomparison.text = choised.GetComponentInChildren<Text>().text;
        BarRenderer(myLevel, enamyLevel, playerManager.GetComponent<PlayerManagerInc>().level, enamy.level);
        BarRenderer(myInteligence, enamyInteligence, playerManager.GetComponent<PlayerManagerInc>().intelligence, enamy.intelligence);
        BarRenderer(myGenius, enamyGenius, playerManager.GetComponent<PlayerManagerInc>().genius, enamy.genius);
        BarRenderer(myRhyming, enamyRhyming, playerManager.GetComponent<PlayerManagerInc>().rhyming, enamy.rhyming);
        BarRenderer(myDiction, enamyDiction, playerManager.GetComponent<PlayerManagerInc>().diction, enamy.diction);
        // Level feeds only the bars; the win chance averages the other four stats for each side.
        float winChanceMe = (playerManager.GetComponent<PlayerManagerInc>().intelligence + playerManager.GetComponent<PlayerManagerInc>().genius + playerManager.GetComponent<PlayerManagerInc>().rhyming + playerManager.GetComponent<PlayerManagerInc>().diction) / 4f;
        float winChanceEnemy = (enamy.intelligence + enamy.genius + enamy.rhyming + enamy.diction) / 4f;
        float procentShance = 0;
        if (winChanceMe > winChanceEnemy) {
            // Chance is 100 minus the gap as a percentage of the larger average. With 8 against 6
            // that gives 100 - 25 = 75.0%. The weaker side sees the rest, 25.0%.
            procentShance = (100 - ((winChanceMe - winChanceEnemy) / winChanceMe) * 100);
            if (procentShance<= 100) {
                pricentPobedu.text = "шаНсы на победу: "+ procentShance.ToString("#0.0") + "%";
            }else {
                pricentPobedu.text = "шаНсы на победу не фонтан(";
            }
        }
        if (winChanceMe < winChanceEnemy) {
            procentShance = ((winChanceEnemy - winChanceMe) / winChanceEnemy) * 100;
            if (procentShance <= 100) {
                pricentPobedu.text = "шаНсы на победу: " + procentShance.ToString("#0.0") + "%";
            } else {
                pricentPobedu.text = "шаНсы на победу не фонтан(";
            }
        }
        // Exact float equality, reached when both four-stat sums match.
        if (winChanceMe == winChanceEnemy) {
            pricentPobedu.text = "шаНсы на победу примерно равны";
        }
        incSource.PlayOneShot(incClip, 0.25f);
    }

    /// <summary>
    /// Scales both bars so the larger value spans the start width and the smaller one is
    /// proportional: player 3 against enemy 6 with a start x of 2 gives widths 1 and 2. Every pair
    /// takes its height from myLevel's current y scale.
    /// </summary>
    void BarRenderer(Image player, Image enamy, float playerValue, float enamyValue) {
        float tempnum = 0;
        if (playerValue >= enamyValue) {
            tempnum = playerValue;
        }else {
            tempnum = enamyValue;
        }
        currentExpSize1.x = playerValue * startBarSize.x / tempnum;
        player.transform.localScale = new Vector2(currentExpSize1.x, myLevel.transform.localScale.y);
        currentExpSize2.x = enamyValue * startBarSize.x / tempnum;
        enamy.transform.localScale = new Vector2(currentExpSize2.x, myLevel.transform.localScale.y);
    }

    /// <summary>
    /// Clones each tactic template under parent. The listener captures nothing, so ChoisedTacktic
    /// tells the clones apart through the EventSystem's selected object.
    /// </summary>
    void FillTaktickContent() {
        if(taktickArray != null) {
            foreach (Image item in taktickArray) {
                Image newTaktic = Instantiate(item);
                newTaktic.transform.SetParent(parent.transform, false);
                newTaktic.GetComponent<Button>().onClick.AddListener(() => { ChoisedTacktic(); });
            }
        }
    }

    /// <summary>
    /// Stores the clicked clone's Taktika name as the chosen tactic and shows its explanation. A
    /// name outside the three cases still counts as chosen but leaves the previous text in place.
    /// </summary>
    void ChoisedTacktic() {
        GameObject clickObj = EventSystem.current.currentSelectedGameObject;
        if (clickObj != null) {
            taktikaStr = clickObj.GetComponent<Taktika>().name;
            incSource.PlayOneShot(incClip, 0.25f);
            switch (clickObj.GetComponent<Taktika>().name) {
                case "Hayping":
                    pojasnenija.text = "Тяжёлые комбух состоящие с трьох елмтв, которые выдают больше балов. Юзй ПЛЮС + СЕТОЧКА + ПЛЮС или КРУГ + КВАДРАТ + КРУГ. Пзда если заюзаешь ТРЕУГОЛЬНИК, ПАЛОЧКА или РОМБ. Покан защитит КВАДРАТ + КВАДРАТ";
                    break;
                case "Name dropping":
                    pojasnenija.text = "Быстр юзай комбухи состоящие с двух елементов. Прикол тактики в быстром наборе комбух при малом колличистве балов. Победные комбо: ИКС + РОМБ а так же КВАД + КРУГ. Губительное сочтание: ПЛЮС или ПАЛОЧКА. Защт: КРУГ + ТРЕУГОЛЬНИК + КВАДРАТ + КВАДРАТ";
                    break;
                case "Punchlinening":
                    pojasnenija.text = "Тактика - универсал. Комбо: СЕТОЧКА + ИКС + ТРЕУГОЛЬНИК або ПАЛОЧКА + ПАЛОЧКА. Боже упаси заюзать ПЛЮС или КРУГ. Динамичкская защита с 2 или 3 елемнтв.";
                    break;
            }
        }
    }

    /// <summary>
    /// Runs only when both a tactic and an opponent are chosen. It reads enamy's stats, so
    /// ChoisedEnamy must have run first. It hides the menu, shows Game and the pause button, and
    /// closes the opponent panel through PanelShoiseEnemy.Back.
    /// </summary>
    public void Go()
    {
        if (taktikaStr != null && taktikaStr != string.Empty && name != null && name != string.Empty ) {
            incSource.PlayOneShot(incClip, 0.25f);
            menuPanel.SetActive(false);
            Game.SetActive(true);
            Pause.gameObject.SetActive(true);
            exitMenu.gameObject.SetActive(false);
            panelSchoiseEnamy.GetComponent<PanelShoiseEnemy>().Back();
            pojasnenija.text = string.Empty;
            сomparison.text = string.Empty;
            pricentPobedu.text = string.Empty;
            // Level and intelligence bars return to full width, while the last three pairs keep
            // the player-versus-opponent comparison.
            BarRenderer(myLevel, enamyLevel, 1, 1);
            BarRenderer(myInteligence, enamyInteligence, 1, 1);
            BarRenderer(myGenius, enamyGenius, playerManager.GetComponent<PlayerManagerInc>().genius, enamy.genius);
            BarRenderer(myRhyming, enamyRhyming, playerManager.GetComponent<PlayerManagerInc>().rhyming, enamy.rhyming);
            BarRenderer(myDiction, enamyDiction, playerManager.GetComponent<PlayerManagerInc>().diction, enamy.diction);
            butmanAnturaj.SetActive(false);
        }
    }

    /// <summary>
    /// Flips the pause button and the pause panel together; once Go has shown the button with the
    /// panel hidden, each press shows exactly one of the two.
    /// </summary>
    public void PauseFunk() {
        incSource.PlayOneShot(incClip, 0.25f);
        Pause.gameObject.SetActive(!Pause.gameObject.activeSelf);
        pausePanel.SetActive(!pausePanel.activeSelf);
    }

    /// <summary>
    /// Closes the pause panel through PauseFunk, so the click sound plays twice, then restores the
    /// main canvas and the camera's dreg flag.
    /// </summary>
    public void ExitFromMenu() {
        incSource.PlayOneShot(incClip, 0.25f);
        PauseFunk();
        mainCamvas.gameObject.SetActive(true);
        camera.GetComponent<Camera_resolution>().dreg = true;
    }
    // добавление сурса 
    public AudioSource AddAudio(AudioClip clip, bool loop, bool playAwake, float vol)
    {
        // Each call adds a new AudioSource component to this GameObject; Awake makes one per clip.
        AudioSource newAudio = gameObject.AddComponent<AudioSource>();
        newAudio.clip = clip;
        newAudio.loop = loop;
        newAudio.playOnAwake = playAwake;
        newAudio.volume = vol;
        return newAudio;
    }


}
