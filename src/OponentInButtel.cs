using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Opponent picker: toggles the battle panel, swaps portraits on selection and types dialogue lines
/// from a text file one character at a time.
/// </summary>
public class OponentInButtel : MonoBehaviour {

    [SerializeField] Button ButtelMenu; // Кнопка выбора соперника
    [SerializeField] Button GoButtel; //Кнопка начала боя
    [SerializeField] Button ExitPanel; //Кнопка закрытия панели
    [SerializeField] GameObject Panel; // панель

    [SerializeField] Button[] EnamysImages; // Массив фотографий противников

    /// <summary>
    /// Спрайт массив не нажатых противников
    /// </summary>
    [SerializeField] public Sprite[] EnamysSpritesDefolts;
    /// <summary>
    /// Спрайт массив выбранных противников
    /// </summary>
    [SerializeField] public Sprite[] EnamysSpritesShosen;

    public TextAsset text;
    string[] textlins;

    public Text textUI;
    int endLine;
    int currentLine = 0;

    string bufer; // внутренний буфер для контроля текста

    string alltext; // контроль текста

    private void Awake()
    {
        Panel.SetActive(false);
    }

    // Use this for initialization
    void Start () {
        // изменитель изображения по умолчанию
        for(int i = 0; i <= EnamysImages.GetLength(0) - 1; i++)
        {
            EnamysImages[i].image.sprite = EnamysSpritesDefolts[i];
        }

        textUI.gameObject.SetActive(true);

        if (text != null)
        {
            // Splitting on '\n' alone leaves '\r' at the end of lines when the file has Windows
            // line endings.
            textlins = (text.text.Split('\n'));
            // endLine is the last index; with three lines it is 2, so lines 0 and 1 are shown and
            // reaching 2 resets to 0.
            endLine = textlins.Length - 1;
            
        }
        else
        {
            Debug.Log("Text file not found!");
        }

        ButtelMenu.onClick.AddListener(() => { ButtelPrepearing(Panel, ButtelMenu); });
        ExitPanel.onClick.AddListener(() => { ButtelPrepearing(Panel, ButtelMenu); });

        // Exactly three portrait buttons are wired, so EnamysImages needs at least three entries.
        EnamysImages[0].onClick.AddListener(() => { Imagechange(this.EnamysImages[0], EnamysSpritesDefolts, EnamysSpritesShosen); });
        EnamysImages[1].onClick.AddListener(() => { Imagechange(this.EnamysImages[1], EnamysSpritesDefolts, EnamysSpritesShosen); });
        EnamysImages[2].onClick.AddListener(() => { Imagechange(this.EnamysImages[2], EnamysSpritesDefolts, EnamysSpritesShosen); });
        
    }
	
	// Update is called once per frame
	void Update () {
        //проверка по нажатию на w и автоматическому переходу на следующую линию для активации 
        if (Input.GetKeyDown(KeyCode.W))
        {
            // A press stops the line still being typed, types the current line, then moves on.
            StopAllCoroutines();
            StartCoroutine(TryText());
            currentLine++;
        }

        //переход между листами по концу диалога
        if (currentLine >= endLine)
        {
            currentLine = 0;

            Debug.Log("Dialog is over");
        }

        
    }

    /// <summary>
    /// Кусок
    /// </summary>
    /// <param name="Input"> Строка ввода</param>
    /// <param name="part"> Кусок с next</param>
    public string Cutter(string Input, int part, bool input)
    {
        string[] Kuski = Input.Split(' ');
        int range = Kuski.Length - 1;

        int I = 0;
        int J = part;
        int Otvor = 0;
        string Nextline = string.Empty;
        List<string> Result = new List<string>();
        float Y_index = 0f;

        Nextline += Kuski[I];

        I++;

        if (input == true)
        {
            I++;
        }

        Debug.Log(Nextline);
        return Nextline;
    }


    /// <summary>
    /// Анимирует печатание букв по одной
    /// </summary>
    IEnumerator TryText()
    {
        // Runs one step past the last character so the final Substring contains the whole line; an
        // empty line writes "" once.
        string line = textlins[currentLine];
        for (int i = 0; i <= line.Length; i++)
        {
            alltext = line.Substring(0, i);

            textUI.text = alltext;

            yield return new WaitForSeconds(0.01f);
        }
    }
    
    /// <summary>
    /// Обратотка панели поединков
    /// </summary>
    /// <param name="Panel"> панель</param>
    public void ButtelPrepearing(GameObject Panel)
    {
        if(Panel != null)
        {
            Panel.SetActive(!Panel.activeSelf);
        }
    }

    /// <summary>
    /// Scroll между кнопкой и ээкраном противника
    /// </summary>
    /// <param name="Panel"> Панель</param>
    /// <param name="Button">кнопка</param>
    public void ButtelPrepearing(GameObject Panel, Button Button)
    {
        if(Panel != null)
        {
            Button.gameObject.SetActive(!Button.gameObject.activeSelf);
            Panel.SetActive(!Panel.activeSelf);
        }
    }

    /// <summary>
    /// Изменяет Image в аргументах
    /// </summary>
    /// <param name="image"> Ссылка обекта</param>
    /// <param name="sprite"> Спрайт подгружаемый</param>
    public void Imagechange(Image image, Sprite sprite)
    {
        image.sprite = sprite;
    }

    public void Imagechange(Button button, Sprite[] Def, Sprite[] Chosen)
    {
        int i = 0;

        Image image = button.gameObject.GetComponent<Image>();

        if(image != null)
        {
            Debug.Log(image.gameObject.name);
            switch (image.gameObject.name)
            {
                case "Enemy1":
                    Debug.Log( "Load 1st enemy settings");
                    i = 0;
                    break;
                case "Enemy2":
                    Debug.Log("Load 2d enemy settings");
                    i = 1;
                    break;
                case "Enemy3":
                    Debug.Log("Load 3d enemy settings");
                    i = 2;
                    break;
                default:
                    Debug.Log("No enemy target");
                    break;
            }

            // An unrecognised name leaves i at 0, so the first chosen sprite is used; the other
            // portraits go back to default.
            for (int j = 0; j < EnamysImages.Length; j++) EnamysImages[j].image.sprite = Def[j];
            button.image.sprite = Chosen[i];

        }
        else
        {
            Debug.Log("XZ");
        }
    }
}
