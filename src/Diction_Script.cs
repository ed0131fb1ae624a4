/*
 * Runs a matching game. A text resource is read in blocks of eight lines, four quotes followed by
 * their four authors, and each block is shown as two shuffled button columns. Buttons are named by
 * row, so a quote and an author pair up when their names agree. Start restores the file and block
 * position from PlayerPrefs, and FillContentPanel shows a block and advances that position. Click
 * scores each pair through PlayerManagerInc and loads the next block after four matches or once
 * the mistake limit is passed. The bar shows the mistake count against the limit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class Diction_Script: MonoBehaviour
{
    public GameObject playerManager;
    private string nameTextAsset = "diction";
   // Колличество пар
    private int n = 4;
    /// <summary>
    /// Mistakes absorbed before the next one triggers the fatal path.
    /// </summary>
    private int maxMistake = 3;
    /// <summary>
    /// Number suffix of the diction_ resource being read.
    /// </summary>
    int fileIndex;
    // actions
    [SerializeField] private Button prefabButton;
    [SerializeField] private GameObject PanelCitat;
    [SerializeField] private GameObject Panelpoetov;
    private TextAsset asset;
    /// <summary>
    /// Line where the next block starts within the current file.
    /// </summary>
    private int index;

    /// <summary>
    /// Buttons clicked in the current attempt, at most two.
    /// </summary>
    List<GameObject> comparison = new List<GameObject>();
    int currMistake = 0;
 
    private Vector3 startSize;
    private Vector3 currentSize;
    [SerializeField] private Image bar;


    /// <summary>
    /// Matches made in the current block; the fourth loads the next block.
    /// </summary>
    private int localcounter = 0;
    /// <summary>
    /// Column of the first click in an attempt; its buttons are re-enabled after the second click.
    /// </summary>
    private GameObject parentGO;
  

    private void Start()
    {


        if (PlayerPrefs.HasKey("fileIndex"))
        {
            fileIndex = PlayerPrefs.GetInt("fileIndex");

        }
        else
        {
            Debug.Log("Nima indexa");
            fileIndex = 0;
        }

        if (PlayerPrefs.HasKey("stringIndex"))
        {
            index = PlayerPrefs.GetInt("stringIndex");

        }
        else
        {
            Debug.Log("Nima string indexa");
            index = 0;
        }
        // The bar's start scale is read after filling, and BarUpdate with zero mistakes then sets
        // its width to 0.
        FillContentPanel();
        startSize = bar.transform.localScale;
        currentSize = startSize;
        BarUpdate();
    }
    // разделение на колонки
    private void InstantiatePref(Button prefab, GameObject Parent,List<string> data)
    {
        // Reads data[0] to data[n-1]. Each button's name is its row number, the key Click
        // compares.
        for (int i = 0; i < n; i++)
        {
            var button = Instantiate(prefab);
            button.name = i.ToString();
            button.GetComponentInChildren<Text>().text = data[i];
            button.transform.SetParent(Parent.transform, false);
            // The lambda captures this iteration's button, so each listener reports its own
            // button.
            button.onClick.AddListener(() => { Click(button); });
        }
    }

    private void FillContentPanel()
    {
        asset = Resources.Load<TextAsset>("Text/PC_Home_Text_Assets/Diction/diction_" + fileIndex);
        // Old buttons and placeholders in both columns are destroyed before the new block is
        // added.
        foreach (Transform child in PanelCitat.transform)
        {
            Destroy(child.gameObject);
        }
        foreach (Transform child in Panelpoetov.transform)
        {
            Destroy(child.gameObject);
        }

        if (asset != null)
        {
            string[] arr = asset.ToString().Split('\n');
            // For n = 4 the line count must be a multiple of 8, or no block is built. Split on
            // '\n' keeps a trailing empty entry when the text ends in a newline, and that entry
            // counts.
            int divisible = arr.GetLength(0) % (n * 2);
            if (divisible == 0)
            {
                List<string> citatiList = new List<string>();
                List<string> poetDataList = new List<string>();
                for (int i = 0; i < n; i++)
                {
                    citatiList.Add(arr[i + index]);
                    poetDataList.Add(arr[i + n + index]);
                }
                // The start of the block just shown and its file are saved, so a restart shows it
                // again.
                PlayerPrefs.SetInt("stringIndex", index);
                PlayerPrefs.SetInt("fileIndex", fileIndex);
                // 8 is one block of n * 2 lines when n = 4.
                index =  index+8;
                InstantiatePref(prefabButton, PanelCitat, citatiList);
                InstantiatePref(prefabButton, Panelpoetov, poetDataList);
                // Only an exact end moves to the next file, or wraps to file 0 when there is none.
                // The new file is saved with the next block shown.
                if (index == arr.GetLength(0)) { 
                    Debug.Log("zakonshilsa");
                    int temp = fileIndex;
                    if (Resources.Load<TextAsset>("Text/PC_Home_Text_Assets/Diction/diction_" +(++temp)) != null)
                    {
                        Debug.Log("chackindex " + temp);
                        fileIndex++;
                        index = 0;

                    }
                    else
                    {
                        Debug.Log("nima");
                        fileIndex = 0;
                        index = 0;

                    }
                }


            }else { Debug.Log("что-то не так/не совместимое количество строк % 4"); }


        }
        else {
            Debug.Log("Pisun nuhay");
            fileIndex = 0;
            // A missing resource restarts from diction_0 and tries again; index is left as it was.
            FillContentPanel();
        }
        // Destroy above is deferred to frame end, so the shuffle mixes in the old children too.
        var childrenCit = PanelCitat.transform.Cast<Transform>().ToArray();
        var childrenPoet = Panelpoetov.transform.Cast<Transform>().ToArray();
        reshuffle(childrenCit);
        reshuffle(childrenPoet);
    }
    // Обработка клика по кнопкам
    private void Click(Button button)
    {
        // The first click of an attempt disables and tints every button in its column, so the
        // second click has to come from the other column. A second click with the same row name is
        // a match; any other is a mistake.
        if (comparison.Count == 0) {
            parentGO = button.transform.parent.gameObject;
            Button[] buttonsDisable = parentGO.GetComponentsInChildren<Button>();
            foreach (var item in buttonsDisable)
            {
                item.enabled = false;
                item.GetComponent<Image>().color = new Color32(195, 65, 127, 100);
            }
        }
        
        if (comparison.Count < 2)
        {
            comparison.Add(button.gameObject);
            if (comparison.Count == 2)
            {
                if (comparison[0].name == comparison[1].name)
                {
                    playerManager.GetComponent<PlayerManagerInc>().DictionInc();
                    localcounter++;
                    // Empty placeholders sized to the grid cell take the matched buttons' sibling
                    // slots, so the remaining buttons keep their places.
                    GameObject tempAsset = new GameObject();
                    GameObject tempPoet = new GameObject();
                    tempAsset.AddComponent<LayoutElement>();
                    tempPoet.AddComponent<LayoutElement>();
                    tempAsset.GetComponent<LayoutElement>().preferredWidth = comparison[0].transform.parent.GetComponent<GridLayoutGroup>().cellSize.x;
                    tempAsset.GetComponent<LayoutElement>().preferredHeight = comparison[0].transform.parent.GetComponent<GridLayoutGroup>().cellSize.y;
                    tempPoet.GetComponent<LayoutElement>().preferredWidth = comparison[1].transform.parent.GetComponent<GridLayoutGroup>().cellSize.x;
                    tempPoet.GetComponent<LayoutElement>().preferredHeight = comparison[1].transform.parent.GetComponent<GridLayoutGroup>().cellSize.y;
                    tempAsset.transform.SetParent(comparison[0].transform.parent, false);
                    tempPoet.transform.SetParent(comparison[1].transform.parent, false);
                    tempAsset.transform.SetSiblingIndex(comparison[0].transform.GetSiblingIndex());
                    tempPoet.transform.SetSiblingIndex(comparison[1].transform.GetSiblingIndex());
                    Destroy(comparison[0]);
                    Destroy(comparison[1]);
                    comparison = new List<GameObject>();


                    // Four matches clear a block when n = 4, so the next block is loaded.
                    if (localcounter == 4)
                    {
                        FillContentPanel();
                        localcounter = 0;
                        comparison = new List<GameObject>();
                    }
                }
                else
                {
                    Debug.Log("nihuya");
                    comparison = new List<GameObject>();
                    // With maxMistake at 3, mistakes one to three each call DictionDec and grow
                    // the bar. The fourth resets the count to 0, calls DictionFatalError and loads
                    // the next block.
                    if(currMistake < maxMistake) {
                        currMistake++;
                        playerManager.GetComponent<PlayerManagerInc>().DictionDec();
                    } else {
                        currMistake = 0;
                        playerManager.GetComponent<PlayerManagerInc>().DictionFatalError();
                        FillContentPanel();
                        localcounter = 0;
                    }            
                    
                    // Refills when both columns are already empty.
                    if (PanelCitat.transform.childCount == 0 && Panelpoetov.transform.childCount == 0)
                    {
                        FillContentPanel();
                        localcounter = 0;
                        comparison = new List<GameObject>();
                    }
                    BarUpdate();
                }
                // Turns the first column's buttons back on after every pair, whether it matched or
                // not.
                Button[] buttonsEnable = parentGO.GetComponentsInChildren<Button>();
                foreach (var item in buttonsEnable)
                {
                    item.enabled = true;
                    item.GetComponent<Image>().color = new Color32(195, 203, 127, 255);
                }
            }
            else {Debug.Log("na else popal");
                    if (PanelCitat.transform.childCount == 0 && Panelpoetov.transform.childCount == 0)
                    {
                        FillContentPanel();
                        localcounter = 0;
                        comparison = new List<GameObject>();
                    }
            }
        }
    }
    
    /// <summary>
    /// Takes the front element Count times and reinserts it at a random position among the rest,
    /// shuffling the list in place and returning that same list.
    /// </summary>
    private List<string> RandomList(List<string> input)
    {
        System.Random rnd = new System.Random();
        for (int i = 0; i < input.Count; i++)
        {
            var temp = input[0];
            input.RemoveAt(0);
            input.Insert(rnd.Next(input.Count), temp);
        }
        return input;
    }

    /// <summary>
    /// Same shuffle applied to a new list copied from the array; the array and the sibling order
    /// are left unchanged.
    /// </summary>
    private List<Transform> RandomList(Transform[] buttons)
    {
        List<Transform> input = buttons.ToList();
        System.Random rnd = new System.Random();
        for (int i = 0; i < input.Count; i++)
        {
            var temp = input[0];
            input.RemoveAt(0);
            input.Insert(rnd.Next(input.Count), temp);
        }
        return input;
    }

    private void reshuffle(Transform[] childrens)
    {
        for (int i = 0; i < childrens.Length; i++)
        {
            int siblingIndex = childrens[i].gameObject.transform.GetSiblingIndex();
            // Swaps sibling positions: element i trades places in the array with a random later
            // one, and that transform moves to i's old sibling index.
            int index = UnityEngine.Random.Range(i, childrens.Length);
            // With int arguments Random.Range excludes its upper bound, so index runs from i to
            // Length - 1 and i may swap with itself.
            var temp = childrens[i];
            childrens[i] = childrens[index];
            childrens[index] = temp;
            childrens[i].gameObject.transform.SetSiblingIndex(siblingIndex);
        }
    }
    /// <summary>
    /// Width is the mistake share of the start width: 2 of 3 mistakes with a start x of 1.5 gives
    /// 1.0. Height keeps the bar's current y.
    /// </summary>
    private void BarUpdate()
    {
        currentSize.x = currMistake * startSize.x / maxMistake;
        bar.transform.localScale = new Vector2(currentSize.x, bar.transform.localScale.y);
    }
}
