/*
 * Types a random line of textFile into textComp one character per 0.05 s and pads with spaces once
 * the line is out; when timer reaches 5 it clears the text and picks another line. PrintPos finds
 * the centre of the last typed glyph in the laid-out text and restarts typing when it lies left of
 * the rect.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class TextTest : MonoBehaviour
{
    public Text textComp;
    public Canvas canvas;
    int index;
    char[] st;
    int charIndex = 1;

    public TextAsset textFile;
    string[] lines;
    int indexLines;
    int currentIndex;
    float timer;

    void Start()
    {

        // Splits on '\n' only, one entry per line of the asset.
        lines = textFile.text.Split('\n');
        indexLines = lines.GetLength(0);

        StartCoroutine(Moving());

      
    }
   
	
	
    IEnumerator Moving()
    {
        Debug.Log(indexLines);
        index = 0;
        // Range with int bounds excludes the maximum, so the index covers 0 to indexLines - 1.
        currentIndex = UnityEngine.Random.Range(0, indexLines);
        st = lines[currentIndex].ToCharArray();

        while (true)
        {
            // Adds one frame's deltaTime per 0.05 s step, not the wait time, so at 60 fps the
            // reset needs about 300 steps.
            timer += Time.deltaTime;

            yield return new WaitForSeconds(0.05f);

            if (index < st.Length)
            {
                textComp.text += st[index];
                index++;
                charIndex = index;

            }
            else
            {

                textComp.text += " ";
               
            }

            if (timer>=5)
            {
                timer = 0;
                index = 0;
                textComp.text = string.Empty;
                currentIndex = UnityEngine.Random.Range(0, indexLines);
                st = lines[currentIndex].ToCharArray();
            }
     
         
        }
        

    }



    void PrintPos()
    {

        string txt = textComp.text;
        // charIndex counts typed characters; there is no later glyph to measure once it reaches
        // the text length.
        if (charIndex >= txt.Length)
        {
            return;
        }

       
        TextGenerator cachedTextGenerator = new TextGenerator(txt.Length);
     Vector2 extents = textComp.gameObject.GetComponent<RectTransform>().rect.size;
        cachedTextGenerator.Populate(txt, textComp.GetGenerationSettings(extents));

        int countn = txt.Substring(0, charIndex).Split('\n').Length - 1;
        int countspace = txt.Substring(0, charIndex).Split(' ').Length - 1;

        // Each glyph has four vertices; with charIndex 3 and no newlines this gives 8, the quad of
        // the third character, and each newline before it adds 4.
        int index = charIndex * 4 + countn * 4 - 4;
        if (index < cachedTextGenerator.vertexCount)
        {

            // Averaging the four corners gives the glyph's centre.
            Vector3 p = (cachedTextGenerator.verts[index].position + cachedTextGenerator.verts[index + 1].position
              + cachedTextGenerator.verts[index + 2].position + cachedTextGenerator.verts[index + 3].position) / 4;

            if (p.x < textComp.gameObject.GetComponent<RectTransform>().rect.xMin)
            {
                            Debug.Log("Out of text bound");
                           StopCoroutine(Moving());
                            textComp.text = string.Empty;
                            StartCoroutine(Moving());
            }
        }
        else
        {
            Debug.LogError("Out of text bound");
        }
    }
}
