/*
 * Builds up to six book rows under Parent from the fixed books array, skipping titles that already
 * have a PlayerPrefs key. When fewer than six are unread, it shows the first six titles and
 * deletes every read mark. Pressing a row's button starts the reading coroutine, which counts a
 * random 100 to 160 down by one every 0.7 seconds, shrinking that row's progress bar and showing
 * the count as minutes and seconds. When the count drops below zero, the title is stored as read,
 * InteliganceInc is called on the player manager, and the whole list is rebuilt. SaveReading
 * captures a running countdown into a new iterator, which OnEnable starts again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Item_Genius
{
    public Sprite picture;
    public string name;
    public Sprite progressBar;
}
public class Genius_Script : MonoBehaviour
{ 

    [SerializeField] 
    AudioClip press;
    AudioSource pressSource;
    [HideInInspector] bool isRuning = false;

    [SerializeField] 
    public Image Genius_Prefab;
    public GameObject Parent;

    
    public GameObject playerManager;

    /// <summary>
    /// Each title is also the PlayerPrefs key that marks it read and the name given to its row's
    /// GameObject.
    /// </summary>
    string[] books = { "Зеленая миля, Кинг",  "Сто лет одиночества, Маркес",          "Человек-невидимка, Эллисон",   "Преступление и наказание, Достоевский",   "Записки психиатра, Медгаз",
                        "Черная свеча, Высоцкий",                 "С++, Шилдт",                           "Green Street Hooligans: Stand Your Ground - And Your City!, Marcel Weigel",    "Весенние воды, Ф. И. Тютчев ",       "Х*як-х*як, и в продакшн, А Лебедев",
                        "Гений «Фокке-Вульфа». Великий Курт Танк, Л. Анцелиович",   "Фиолетовая корова, С. Годин",          "Совершенная строгость: Григорий Перельман : гений и задача тысячелетия, М. А. Гессен"   ,   "Мозг и душа, К. Фрит",   "Mein Cumpf, Hitler" ,
                        "Программируемый робот, управляемый с КПК, Д. Вильямс",     "Максимы и мысли, Наполеон I",          "Blender: 3D‑моделирование и анимация. П. А. Анатольевич",                "Мёртвые души, Н. Гоголь",           "Собачье сердце, М. Булгаков",
                        "Маленький принц, Антуан де Сент-Экзюпери",  "Ревизор, Н. Гоголь",                   "Подросток Ф. Достоевский", "Чайка, А. Чехов",                          "Острова в океане, Э. Хемингуэй",
                        "Чёрный монах А. Чехов",                      "Душечка А. Чехов",                     "Метель А. Пушкин", "Побег из Шоушенка, Кинг",          "Моби Дик, Г. Мелвилл",
                        "Энеида, Вергилий",                           "Саломея, О. Уайльд",                   "Приют грёз, Эрих Мария Ремарк",    "Мещанин во дворянстве, Мольер",        "Городок, Ш. Бронте",
                        "Илон Маск: Tesla, SpaceX и дорога в будущее, Эшли Вэнс",     "История шизофрении, Гаррабе",          "Дамское счастье, Э. Золя", "Чудо о розе, Жан Жене",    "Накануне, И. Тургенев",
                        "Кузина Бетта, Оноре де Бальзак",             "Бедная Лиза, Н. Карамзин",             "Сто лет одиночеств, Г. Г. Маркес",             "Великий Гэтсби, Ф. С. Фицджеральд" ,     "Гроздья гнева, Д. Стейнбек" ,
                        "Шум и ярость, У. Фолкнер",                   "На маяк, В. Вулф",                     "1984, Д. Оруэлл",              "Робинзон Крузо, Д. Дефо" ,               "Путешествия Гулливера, Д. Свифт" ,
                        "История Тома Джонса, найденыша, Г. Филдинг", "Пармская обитель, Стендаль",          "Создание роботов в домашних условиях, Б. Ньютон",     "Ководство, А Лебедев" };

    /// <summary>
    /// Rebuilt by SearchBooks on every call, in the same order as books.
    /// </summary>
    List<string> notReadBoks;

    /// <summary>
    /// The bar's scale before the countdown; each step sets the bar's x to a share of this.
    /// </summary>
    Vector3 start;
    Vector3 current;
    /// <summary>
    /// Remaining count, shared by reading and SaveReading.
    /// </summary>
    float time;
    Image item;
    Transform barLength;
    Text timeString;

    /// <summary>
    /// Slots follow reading's unpacking order: count, row image, progress bar, time text.
    /// </summary>
    object[] savesParametr = new object[4];

    /// <summary>
    /// The list is built before the audio source exists; reading needs pressSource, but it only
    /// runs after a press.
    /// </summary>
    void Start()
    {
        CreateUIList(SearchBooks());
        pressSource = AddAudio(press, false, false, 0.25f);
        
    }

    private void OnEnable()
    {
        // Null until SaveReading has stored a countdown, so the first enable before Start does
        // nothing.
        if (savedReading!=null)
        {
            ContinueReading();
            Debug.Log("PIZDAPIZDAPIZDAPIZDAPIZDAPIZDAPIZDAPIZDAPIZDA");
        }
    }

    /// <summary>
    /// Returns how many titles lack a read mark. For example, 3 marked titles out of 55 leave 52.
    /// </summary>
    int SearchBooks()
    {
        notReadBoks = new List<string>();
        for (int i=0; i<books.GetLength(0); i++)
        {
            if (!PlayerPrefs.HasKey(books[i]))
                notReadBoks.Add(books[i]);
            else
                continue;
        }
        return notReadBoks.Count;
    }

    /// <summary>
    /// googbooks must hold at least countOfItems entries. The button and progress bar are found at
    /// child path 0/0/0 and the time text at 0/0, so the prefab must have that hierarchy.
    /// </summary>
    void ItemList(int countOfItems, string[] googbooks)
    {
        for (int i = 0; i < countOfItems; i++)
        {
            Image itemPref = Instantiate(Genius_Prefab);
            Genius_Item g = itemPref.GetComponent<Genius_Item>();
            g.name.text = googbooks[i];
            itemPref.name = googbooks[i];
            Button read = itemPref.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Button>();
            Transform bar = itemPref.transform.GetChild(0).GetChild(0).GetChild(0).Find("progress");
            Text time = itemPref.transform.GetChild(0).GetChild(0).GetComponent<Text>();
            // The lambda captures this iteration's locals, so each button passes its own row, bar
            // and text.
            read.onClick.AddListener(() => { Read_Click(read, itemPref, bar, time); });
            // Passing false keeps the prefab's local layout values instead of its world position.
            itemPref.transform.SetParent(Parent.transform, false);
        }
    }

    /// <summary>
    /// Same steps as the array overload, for the list of unread titles.
    /// </summary>
    void ItemList(int countOfItems, List<string> googbooks)
    {
        
        for (int i = 0; i < countOfItems; i++)
        {
            Image itemPref = Instantiate(Genius_Prefab);
            Genius_Item g = itemPref.GetComponent<Genius_Item>();
            g.name.text = googbooks[i];
            itemPref.name = googbooks[i];
            Button read = itemPref.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Button>();
            Transform bar = itemPref.transform.GetChild(0).GetChild(0).GetChild(0).Find("progress");
            Text time = itemPref.transform.GetChild(0).GetChild(0).GetComponent<Text>();
            read.onClick.AddListener(() => { Read_Click(read, itemPref, bar, time); });
            itemPref.transform.SetParent(Parent.transform, false);
            
        }
    }

    void CreateUIList(int booksCount)
    {
        // Always shows six rows. With six or more unread titles, the first six unread are used.
        // Otherwise, say 4 unread, books[0..5] are shown and all read marks are deleted, so the
        // next SearchBooks finds every title unread again.
        if (booksCount >= 6)
            ItemList(6, notReadBoks);
        else
        {
            Debug.Log("v rot ebal");
            ItemList(6,books);
            for (int i = 0; i < books.GetLength(0); i++)
            {
                if (PlayerPrefs.HasKey(books[i]))
                {
                    Debug.Log("начинаем удалять сохранения блядь " + books[i]);
                    PlayerPrefs.DeleteKey(books[i]);
                }
            }
                
            
        }
    }

    void DellList()
    {
        // Destroy takes effect at the end of the frame, so rows added right after this coexist
        // with the old ones until then.
        foreach (Transform child in Parent.transform)
        {
            Destroy(child.gameObject);
        }
    }

    void Read_Click(Button readButton, Image item, Transform bar, Text time)
    {
        // Each step waits 0.7 seconds, so a reading lasts roughly 70 to 112 seconds.
        float difficult_time = UnityEngine.Random.RandomRange(100f, 160f);
        object[] prm = { difficult_time, item, bar, time };
        savesParametr = prm;
        start = bar.localScale;
        // Started by name, which the string StopCoroutine inside reading refers to.
        StartCoroutine("reading", prm);
        readButton.GetComponentInChildren<Text>().text = "Читаемсс";
        readButton.enabled = false;
        // Disables the first Button under every row whose name differs from the pressed button's
        // GameObject name, so other rows stop responding while the countdown runs.
        foreach (Transform child in Parent.transform)
        {
            if (child.gameObject.name != readButton.gameObject.name)
            {
                child.GetComponentInChildren<Button>().enabled = false;
            }  
        }
        
    }

    IEnumerator reading(object[] prm)
    {
        time = (float)prm[0];
        float total = (float)prm[0];
        this.item = (Image)prm[1];
        barLength = (Transform)prm[2];
        timeString = (Text)prm[3];

        pressSource.PlayOneShot(press, 0.7F);

        while (true)
        {
            time--;
            timeString.text = TimeFormat(time);
            // For example, with a total of 120, a start x of 1 and 90 left, the bar's x becomes
            // 0.75.
            current.x = (time * start.x) / total;
            barLength.localScale = new Vector2(current.x, barLength.localScale.y);
            

            // The count is decremented before this check, so a start of exactly 120 ends on the
            // 121st step, at -1.
            if (time < 0)
            {
                // The row's GameObject name is its title, so this is the same key SearchBooks
                // tests.
                PlayerPrefs.SetString(this.item.gameObject.name.ToString(), "read");
                playerManager.GetComponent<PlayerManagerInc>().InteliganceInc();
                StopCoroutine("reading");
                Destroy(this.item.gameObject);
                DellList();
                // The rebuilt rows are new objects, so their buttons are enabled again.
                CreateUIList(SearchBooks());
                break;
            }

            yield return new WaitForSeconds(0.7f);
        }
    }

    string TimeFormat(float timer)
    {
        // For example, 125.4 gives 2 minutes and 5 seconds, shown as "2:05".
        int minutes = Mathf.FloorToInt(timer / 60);
        int segunder = Mathf.FloorToInt(timer - minutes * 60);
        string textTime = string.Format("{0:0}:{1:00}", minutes, segunder);
        return textTime;
    }

    /// <summary>
    /// Stops the countdown and stores it in a new iterator that OnEnable starts again, while a book
    /// is being read. The bar slot keeps the value from Read_Click.
    /// </summary>
    public void SaveReading()
    {
        Debug.Log("GovenGovenGovenGovenGovenGovenGovenGovenGovenGoven");
        savesParametr[0] = time;
        savesParametr[1] = this.item;
        savesParametr[3] = timeString;
        // Unity's null check also treats a destroyed row as null, so after a finished reading
        // nothing is stored. The new iterator starts from the top of reading, so it unpacks the
        // slots and plays the sound again.
        savedReading = this.item != null ? reading(savesParametr) : null;
        // This stops the running countdown only; the new iterator has not been started, so it is
        // unaffected.
        StopAllCoroutines();
    }

    IEnumerator savedReading;
    void ContinueReading()
    {
        
        StartCoroutine(savedReading);
    }


    public AudioSource AddAudio(AudioClip clip, bool loop, bool playAwake, float vol)
    {
        // Each call adds another AudioSource component to this GameObject.
        AudioSource newAudio = gameObject.AddComponent<AudioSource>();
        newAudio.clip = clip;
        newAudio.loop = loop;
        newAudio.playOnAwake = playAwake;
        newAudio.volume = vol;
        return newAudio;
    }
}
