/*
 * Switches between the map and four rooms (Home, Garaj, Club, Magaz), remembers the shown one in
 * PlayerPrefs under "CurrentActiv", and runs the quit and back-to-menu confirmation dialog. Start
 * hides all of them and restores the saved one. Map markers poll the name overload of MouseTarget
 * each frame, and a click there runs SwitherRoom, which activates the chosen room, shows
 * mainCanvas and starts the PlayerManagerInc health cycle. MapSwitcher goes the other way: it
 * shows the map, hides mainCanvas and stops the cycle. Quit and ExitToMenu share one question
 * panel whose Y and N buttons are rebound on each opening.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManagerScr : MonoBehaviour {

    public GameObject Map; // карта
    public GameObject Home; // Помещение Дома
    public GameObject Garaj; // Помещение Гаража
    public GameObject Club; // Помещение Клуба
    public GameObject Magaz; // Помещение Магазина
    /// <summary>
    /// CurrentActiv and PastOBJ are rewritten by SwitherRoom and MapSwitcher to hold the object now
    /// shown and the one just hidden.
    /// </summary>
    public GameObject CurrentActiv; // текущий обект
    public GameObject PastOBJ; // старый обект
    public GameObject MapOBJ; // идентификатор на каком обекте карты нажатие

    [SerializeField] Button SavesKill; // Кнопка обнуления сохранений

    /// <summary>
    /// Полотно на котором распологается кнопки квеста
    /// </summary>
    [SerializeField] Canvas mainCanvas;

    /// <summary>
    /// Обект плейр манаджер для отключения цикла жизни
    /// </summary>
    [SerializeField] GameObject playerManager;

    /// <summary>
    /// Окно выбора
    /// </summary>
    [SerializeField] GameObject panelQuestion;
    /// <summary>
    /// Текст в окне выбора
    /// </summary>
    [SerializeField] Text questionText;

    /// <summary>
    /// Кнопка выйти
    /// </summary>
    [SerializeField] Button quit;
    /// <summary>
    /// кнопка В меню
    /// </summary>
    [SerializeField] Button exitToMenu;

    /// <summary>
    /// Кнопка подтвердить
    /// </summary>
    [SerializeField] Button Y;
    /// <summary>
    /// кнопка отказатся
    /// </summary>
    [SerializeField] Button N;

    [SerializeField] AudioClip pressClip; //Компонент звука нажатия
    private AudioSource press;

    [SerializeField] GameObject homeIcon; // Иконка дома
    [SerializeField] GameObject magazIcon; // Иконка магаза
    [SerializeField] GameObject clubIcon; // Иконка клуба

    private void OnEnable()
    {
        // Adds a new AudioSource each time the object is enabled, preset with pressClip at volume
        // 0.4 with no looping or autoplay.
        press = gameObject.AddComponent<AudioSource>();
        press.clip = pressClip;
        press.loop = false;
        press.playOnAwake = false;
        press.volume = 0.4f;
    }

    // Use this for initialization
    void Start () {
        press = GetComponent<AudioSource>();

        panelQuestion.SetActive(false);
        

        // Everything starts hidden so that only the object picked below is switched on at the end
        // of Start.
        Map.SetActive(false);
        Garaj.SetActive(false);
        Home.SetActive(false);
        Club.SetActive(false);
        Magaz.SetActive(false);


        // проверка сохранения
        if (PlayerPrefs.HasKey("CurrentActiv"))
        {
            // The saved value is the GameObject name written by SwitherRoom, so these comparisons
            // only succeed when the objects are named exactly Home, Garaj, Club, Magaz or Map. A
            // string matching none of them leaves CurrentActiv at its inspector value.
            string digit = PlayerPrefs.GetString("CurrentActiv");

            if(digit == "Home")
            {
                CurrentActiv = Home;

                // Restoring into a room starts the health cycle, just as entering one from the map
                // does; restoring onto the map hides mainCanvas instead.
                playerManager.GetComponent<PlayerManagerInc>().StartHealthCycle();
            }
            if (digit == "Garaj")
            {
                CurrentActiv = Garaj;

                playerManager.GetComponent<PlayerManagerInc>().StartHealthCycle();
            }
            if (digit == "Club")
            {
                CurrentActiv = Club;

                playerManager.GetComponent<PlayerManagerInc>().StartHealthCycle();
            }
            if (digit == "Magaz")
            {
                CurrentActiv = Magaz;

                playerManager.GetComponent<PlayerManagerInc>().StartHealthCycle();
            }

            if(digit == "Map")
            {
                CurrentActiv = Map;
                mainCanvas.gameObject.SetActive(false);
            }
        }
        else
        {
            // With no save yet, the game starts on the map with mainCanvas hidden and no health
            // cycle started.
            CurrentActiv = Map;
            mainCanvas.gameObject.SetActive(false);
        }

        CurrentActiv.SetActive(true);
        // PastOBJ starts equal to CurrentActiv, so the first switch has a non-null object to hide.
        PastOBJ = CurrentActiv;
    }

    /// <summary>
    /// Метод позволяющий понять корректность нажатия и показа окон меню, основанный на тэгах обекта нажатия
    /// </summary>
    /// <param name="mousePos">позиуия мыши для Raycast</param>
    /// <param name="coll">коллайдер из каких блять 2д обектов</param>
    /// <param name="tagOBJ">Тэг обекта нажатия</param>
    /// <param name="ExampleMenu">Анализируемый обект домашнего экрана</param>
    public bool MouseTarget(Vector2 mousePos, Collider2D coll, string tagOBJ, GameObject ExampleMenu)
    {
        // The ray has zero direction, so it only asks which collider lies under the cursor;
        // mousePos and coll are not read, and Input.mousePosition is used directly.
        RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

        if (hit.collider != null)
        {
            Rigidbody2D rb = hit.transform.GetComponent<Rigidbody2D>();

            if (rb != null)
            {
                Debug.Log("DA  " + rb.gameObject.tag);

                // Matching is by tag: hovering any object with a Rigidbody2D whose tag equals
                // tagOBJ returns true, and a left click in the same frame also activates
                // ExampleMenu. A hit collider whose object has no Rigidbody2D never matches.
                if (rb.gameObject.tag == tagOBJ)
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        AudioSource.PlayClipAtPoint(pressClip, Vector3.zero, 0.4f);
                        ExampleMenu.SetActive(true);
                        
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }
    
    /// <summary>
    /// Метод позволяющий понять корректность нажатия по объектам на карте основанный на именах
    /// </summary>
    public bool MouseTarget(Vector2 mousePos, Collider2D coll, string NameOBJ)
    {
        RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

        if (hit.collider != null)
        {
            Rigidbody2D rb = hit.transform.GetComponent<Rigidbody2D>();

            if (rb != null)
            {
                // Matching here is by name instead, and an object named "2" is never accepted. The
                // click is handled inside this query, so each marker polling it every frame is
                // what turns a click into a room switch.
                if (rb.gameObject.name == NameOBJ && rb.gameObject.name != "2")
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        MapOBJ = rb.gameObject;

                        // Passes the current and previous objects; SwitherRoom then updates both
                        // fields itself.
                        SwitherRoom(MapOBJ, CurrentActiv, PastOBJ); //вызов метода SwitherRoom
                        AudioSource.PlayClipAtPoint(pressClip, Vector3.zero, 0.4f);
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// переключатель для показа или убирания меню
    /// </summary>
    public void Menus(GameObject menu)
    {
        // Flips the given object's active state: hidden becomes shown on one call and hidden again
        // on the next.
        if(menu.activeSelf)
        {
            menu.SetActive(false);
        }
        else
        {
            menu.SetActive(true);
        }
    }

    /// <summary>
    /// Переключатель комнат в зависимости от текущего объекета и старого объекта
    /// </summary>
    /// <param name="mapIdentificator">Ипдентификатор объекта по имени</param>
    /// <param name="On"> на какой объект переключится</param>
    /// <param name="Off"> какой выключить</param>
    void SwitherRoom(GameObject mapIdentificator, GameObject On, GameObject Off)
    {
        // Proceeds only when all three objects exist; Unity objects convert to bool, so the first
        // two are tested the same way as the explicit null check on Off.
        if (mapIdentificator && On && Off != null)
        {
            // The object to hide is taken from On, the one currently shown, so the value passed as
            // Off is only null-checked. On is then replaced by the room named by the clicked
            // marker; for example, a marker named Club_Map turns On into Club.
            Off = On;

            switch (mapIdentificator.name)
            {
                case "Home_Map":
                    On = Home;
                    mainCanvas.gameObject.SetActive(true);
                    playerManager.GetComponent<PlayerManagerInc>().StartHealthCycle();
                    Debug.Log("на текущий обект");
                    break;
                case "Garaj_Map":
                    On = Garaj;
                    mainCanvas.gameObject.SetActive(true);
                    playerManager.GetComponent<PlayerManagerInc>().StartHealthCycle();
                    break;
                case "Club_Map":
                    On = Club;
                    mainCanvas.gameObject.SetActive(true);
                    playerManager.GetComponent<PlayerManagerInc>().StartHealthCycle();
                    break;
                case "Magaz_Map":
                    On = Magaz;
                    mainCanvas.gameObject.SetActive(true);
                    playerManager.GetComponent<PlayerManagerInc>().StartHealthCycle();
                    break;
                default:
                    Debug.Log("Пизда ты опять учудил! Мудак ебаный!");
                    break;
            }
            // The new object is shown before the old one is hidden, and both are then stored, so
            // CurrentActiv and PastOBJ match what is on screen.
            On.SetActive(true);
            Off.SetActive(false);
            CurrentActiv = On;
            PastOBJ = Off;

            //сохранение
            PlayerPrefs.SetString("CurrentActiv", CurrentActiv.gameObject.name.ToString());
        }
        else
        {
            Debug.Log("Null referens SYKA");
        }
    }

    /// <summary>
    /// Метод увеличения карты-меню
    /// </summary>
    public void MapSwitcher(GameObject map, GameObject currentRoom)
    {
        // Hides currentRoom, shows map and records them as previous and current, but writes
        // nothing to PlayerPrefs, so the saved value still names the last room.
        if(map && currentRoom != null)
        {
            currentRoom.SetActive(false);
            map.SetActive(true);
            CurrentActiv = map;
            PastOBJ = currentRoom;

            mainCanvas.gameObject.SetActive(false);

            // Stopping the health cycle here pairs with the StartHealthCycle calls made on
            // entering a room.
            playerManager.GetComponent<PlayerManagerInc>().StopHealthCycle();
        }
        else
        {
            Debug.Log("Проебал, GameObject пустой блядь!");
        }
    }
    
    /// <summary>
    /// Очистка сохранений
    /// </summary>
    public void ClearSaves()
    {
        PlayerPrefs.DeleteAll();

        // DeleteAll removes every key, so this check only confirms the deletion in the log.
        if (PlayerPrefs.HasKey("CurrentActiv"))
        {
            Debug.Log("Не удалось снести сохранения!");
        }
        else
        {
            Debug.Log("Сохранения удалены!");
        }
    }

    /// <summary>
    /// Выгрузка из игры
    /// </summary>
    public void Quit()
    {
        panelQuestion.SetActive(true);
        questionText.text = "Вйти с App?";
        exitToMenu.gameObject.SetActive(false);
        quit.gameObject.SetActive(false);
        // Y and N are shared with ExitToMenu. Clearing their listeners first keeps one dialog's
        // handlers from firing in the other and stops repeated openings from stacking calls.
        Y.onClick.RemoveAllListeners();
        N.onClick.RemoveAllListeners();
        Y.onClick.AddListener(() => { Y_Quit(); });
        N.onClick.AddListener(() => { N_Quit(); });

        // Clearing dreg blocks clicks that check it, such as the shop shelf, while the dialog is
        // open.
        Camera.main.GetComponent<Camera_resolution>().dreg = false;

        // Disabling the icons' colliders removes them from the raycasts, so hovering or clicking
        // them does nothing until the Y or N handlers enable them again.
        homeIcon.GetComponent<BoxCollider2D>().enabled = false;
        magazIcon.GetComponent<BoxCollider2D>().enabled = false;
        clubIcon.GetComponent<BoxCollider2D>().enabled = false;

        AudioSource.PlayClipAtPoint(pressClip, Vector3.zero, 0.4f);
    }

    /// <summary>
    /// Выход в меню основное
    /// </summary>
    public void ExitToMenu()
    {
        panelQuestion.SetActive(true);
        questionText.text = "Go ту начальное меню?";
        exitToMenu.gameObject.SetActive(false);
        quit.gameObject.SetActive(false);
        Y.onClick.RemoveAllListeners();
        N.onClick.RemoveAllListeners();
        Y.onClick.AddListener(() => { Y_Exit(); });
        N.onClick.AddListener(() => { N_Exit(); });

        Camera.main.GetComponent<Camera_resolution>().dreg = false;

        homeIcon.GetComponent<BoxCollider2D>().enabled = false;
        magazIcon.GetComponent<BoxCollider2D>().enabled = false;
        clubIcon.GetComponent<BoxCollider2D>().enabled = false;

        AudioSource.PlayClipAtPoint(pressClip, Vector3.zero, 0.4f);
    }

    /// <summary>
    /// В случае совершения выхода из игры
    /// </summary>
    void Y_Quit()
    {
        Application.Quit();
        Camera.main.GetComponent<Camera_resolution>().dreg = true;

        homeIcon.GetComponent<BoxCollider2D>().enabled = true;
        magazIcon.GetComponent<BoxCollider2D>().enabled = true;
        clubIcon.GetComponent<BoxCollider2D>().enabled = true;
    }

    /// <summary>
    /// В случае отмены выхода из игры
    /// </summary>
    void N_Quit()
    {
        // Cancelling undoes everything Quit changed: it hides the panel, brings back both buttons,
        // sets dreg and re-enables the three icon colliders.
        panelQuestion.SetActive(false);
        exitToMenu.gameObject.SetActive(true);
        quit.gameObject.SetActive(true);
        Camera.main.GetComponent<Camera_resolution>().dreg = true;

        homeIcon.GetComponent<BoxCollider2D>().enabled = true;
        magazIcon.GetComponent<BoxCollider2D>().enabled = true;
        clubIcon.GetComponent<BoxCollider2D>().enabled = true;
    }

    /// <summary>
    /// В случае совершения выхода в menu
    /// </summary>
    void Y_Exit()
    {
        // Loads the scene at build index 0, then resets dreg and the icon colliders as the cancel
        // path does, but leaves the panel and buttons as they are.
        Application.LoadLevel(0);
        Camera.main.GetComponent<Camera_resolution>().dreg = true;

        homeIcon.GetComponent<BoxCollider2D>().enabled = true;
        magazIcon.GetComponent<BoxCollider2D>().enabled = true;
        clubIcon.GetComponent<BoxCollider2D>().enabled = true;
    }

    /// <summary>
    /// В случае отмены выхода в menu
    /// </summary>
    void N_Exit()
    {
        // Does the same restoration as N_Quit, for the back-to-menu dialog.
        panelQuestion.SetActive(false);
        exitToMenu.gameObject.SetActive(true);
        quit.gameObject.SetActive(true);
        Camera.main.GetComponent<Camera_resolution>().dreg = true;

        homeIcon.GetComponent<BoxCollider2D>().enabled = true;
        magazIcon.GetComponent<BoxCollider2D>().enabled = true;
        clubIcon.GetComponent<BoxCollider2D>().enabled = true;
    }

}
