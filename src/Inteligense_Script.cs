/*
 * Runs a multiple-choice quiz from numbered text resources, each split into lines and read in
 * blocks of seven. In each block, the first line is the question, the next is the correct answer,
 * and the remaining lines are the other answers. NextQeustion shuffles the answer buttons, fills
 * them from the current block, saves the position to PlayerPrefs, then moves ahead: to the next
 * numbered file when one runs out, or back to file 0. A press starts Answer, which locks the
 * buttons, tints the pressed one green or red for about 0.7 seconds, then restores it and shows
 * the next question. Start runs LoadSaves before LoadFile because the loaded file depends on the
 * saved index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using System.Linq;

public class Inteligense_Script : MonoBehaviour
{
    [SerializeField] 
    Text Question;

    [SerializeField] 
    Button[] Answerbuttons;

    /// <summary>
    /// Lines of the currently loaded file.
    /// </summary>
    string[] InputTextAsset;

    int nameOfFile;
    /// <summary>
    /// Line offset where the next block starts.
    /// </summary>
    int ElementInFile;
    string qestion, falseAnswer_1, falseAnswer_2, falseAnswer_3, falseAnswer_4, falseAnswer_5;

    [SerializeField]
    GameObject playermanager;
    Coroutine presscoroutine;
    Image pressedImage;
    Color pressedColor;
    string trueAnswer;

    bool finished=false;

    private void Start()
    {
        for (int i = 0; i < Answerbuttons.GetLength(0); i++)
        {
            // Every button gets the same handler; ButtonPress finds the pressed one through the
            // EventSystem.
            Answerbuttons[i].onClick.AddListener(() => { ButtonPress(); });
        }
        LoadSaves();
        LoadFile();
        NextQeustion();
    }

    private void OnEnable()
    {
        // Non-null only while an Answer tint is running.
        if (presscoroutine!=null)
        {
            StopCoroutine(presscoroutine);
            Debug.Log("zasas");
            // Hiding the quiz stopped the answer before its end, so it is finished here.
            pressedImage.color = pressedColor;
            foreach (Button btn in Answerbuttons)
            {
                btn.enabled = true;
            }
            presscoroutine = null;
            NextQeustion();
        }
    }

    void LoadSaves()
    {
        // With no saved keys, the quiz starts at block 0 of file 0.
        if (PlayerPrefs.HasKey("InteligenseFileName"))
        {
            nameOfFile = PlayerPrefs.GetInt("InteligenseFileName");
        }
        else
        {
            nameOfFile = 0;
        }
        if (PlayerPrefs.HasKey("InteligenseElementInFile"))
        {
            ElementInFile = PlayerPrefs.GetInt("InteligenseElementInFile");
        }
        else
        {
            ElementInFile = 0;
        }
    }

    public TextAsset LoadTextAssset(int index)
    {
         // Returns null when no such file exists; LoadFile calls ToString on the result, so file
         // nameOfFile must exist.
         TextAsset asset = Resources.Load<TextAsset>("Text/PC_Home_Text_Assets/Inteligence/Inteligense_" + index);
        return asset;
    }

    string[] LoadFile()
    {
        string asset = LoadTextAssset(nameOfFile).ToString();
        InputTextAsset = asset.Split('\n');
        if (InputTextAsset.GetLength(0)%7!=0)
        {
            Debug.Log("ПОПРАВЬ ФАЙЛ С ТЕКСТОМ, ОН НЕ КРАТЕН 21");
        }
        return InputTextAsset;
    }

    bool FileExist(int index_File)
    {
        // A loaded Unity object converts to true and a missing one to false.
        if (Resources.Load<TextAsset>("Text/PC_Home_Text_Assets/Inteligence/Inteligense_" + index_File))
        {
            return true;
        }
        return false;
    }



    void NextQeustion()
    {
        
            Question.text = null;
            trueAnswer = null;
            for (int i = 0; i < Answerbuttons.GetLength(0); i++)
            {
                Answerbuttons[i].GetComponentInChildren<Text>().text = null;
            }
            // Ordering by fresh Guids shuffles the slots; the correct answer is later found by
            // text, not by position.
            Answerbuttons = Answerbuttons.OrderBy(n => Guid.NewGuid()).ToArray();

            // A saved offset at or past the end of the file restarts it at the first block.
            if (InputTextAsset.GetLength(0) <= ElementInFile)
            {
                Debug.Log("SUKA");
                ElementInFile = 0;
            }
            Question.text = this.InputTextAsset[ElementInFile];
            trueAnswer = this.InputTextAsset[ElementInFile + 1];
            for (int i = 0; i < Answerbuttons.GetLength(0); i++)
            {
                // Button i gets block line i+1, so six buttons use the whole block, and the first
                // of them gets the correct answer before the shuffle takes effect on screen order.
                Answerbuttons[i].GetComponentInChildren<Text>().text = this.InputTextAsset[ElementInFile + i + 1];
            }
            // The shown block and its file are saved before moving ahead, so a restart repeats the
            // current question.
            PlayerPrefs.SetInt("InteligenseElementInFile", ElementInFile);
            PlayerPrefs.SetInt("InteligenseFileName", nameOfFile);


            // The next block needs all 7 of its lines, so the stray last line that a final newline
            // leaves starts no block.
            int temp = ElementInFile + 7;
            // With 21 lines, offsets 0 and 7 advance (13 and 20 are below 21), and at 14, 27 is
            // not, so the file wraps.
            if (temp + 6 < InputTextAsset.GetLength(0))
                ElementInFile += 7;
            if (temp + 6 >= InputTextAsset.GetLength(0))
            {
                Debug.Log("zdecya");
                ElementInFile = 0;
                Debug.Log("file if over");
                // The saved values written above still point at the block just shown, not at the
                // new file.
                if (FileExist(nameOfFile + 1))
                {
                    Debug.Log("гружу следующий файл");

                    nameOfFile++;
                    Debug.Log("nameOfFile " + nameOfFile);
                    LoadFile();
                    Debug.Log("nameOfFile " + nameOfFile);
                }
                else
                {
                    Debug.Log("дальше файлов нима вроде, значит запускаю проверенный первый)");
                    nameOfFile = 0;
                    ElementInFile = 0;
                    LoadFile();
                }
                Debug.Log("Saves name of file " + nameOfFile);
            }
            temp = 0;
        
    }



    public void ButtonPress()
    {
        GameObject btn = EventSystem.current.currentSelectedGameObject;
        // Relies on the clicked button being the EventSystem's current selection.
        Button button = EventSystem.current.currentSelectedGameObject.GetComponent<Button>();
        Text ques = btn.GetComponentInChildren<Text>();
        if (ques.text == trueAnswer)
        {
            presscoroutine = StartCoroutine(Answer(button, Color.green));
            // StartCoroutine runs Answer up to its first yield before returning, and Answer sets
            // finished at once, so this check passes on every press.
            if (finished)
            {
                playermanager.GetComponent<PlayerManagerInc>().GeniusInc();
            }
        }
        else
        {
            presscoroutine = StartCoroutine(Answer(button, Color.red));
            if (finished)
            {
                playermanager.GetComponent<PlayerManagerInc>().Panika_Dec();
            }
        }
    }


    IEnumerator Answer(Button button, Color color)
    {
        finished = true;
        foreach (Button btn in Answerbuttons)
        {
            btn.enabled = false;
        }
        float TimeCounter = 0.7F;

        // The pressed button's color is recorded so OnEnable can restore it if the tint is cut
        // short.
        Image image = button.GetComponent<Image>();
        //write current Color to return it in the end
        Color defoultColor = image.color;
        pressedImage = image;
        pressedColor = defoultColor;
        while (TimeCounter > 0)
        {
            // Each frame moves the color toward the target by a PingPong factor of Time.time,
            // which lies between 0 and 1.
            image.color = Color.Lerp(image.color, color, Mathf.PingPong(Time.time, 1));


            TimeCounter -= Time.deltaTime;
            // After about 0.7 seconds the color is restored, the buttons are unlocked and the next
            // question is shown; the loop then ends after one more frame.
            if (TimeCounter <= 0)
            {
                finished = true;
                

                StopCoroutine(Answer(button, color));
                presscoroutine = null;
                image.color = defoultColor;
                foreach (Button btn in Answerbuttons)
                {
                    btn.enabled = true;
                }
                NextQeustion();
            }

            yield return new WaitForEndOfFrame();
        }
    }
}
