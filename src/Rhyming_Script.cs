/*
 * Runs a line-ordering puzzle: four lines from a text resource go on items whose names record
 * their correct position, and the items are shuffled as siblings. Check counts the items that sit
 * at their own sibling index. All four in place calls RhymingInc and loads the next four lines,
 * while anything else calls Panika_Dec. Files Rhyming_<dataIndex> are read four lines at a time,
 * moving to the next file at the end and back to file 0 when none follows; both positions are kept
 * in PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Rhyming_Script : MonoBehaviour
{
    public GameObject[] items;

    TextAsset data;
    private int dataIndex;
    string[] pice;
    private int index;

    [SerializeField]
    private GameObject player;

    private int counter;

    /// <summary>
    /// Group size; Check and Random also assume exactly four items.
    /// </summary>
    private int n = 4;
    //---------------------------
    void Start()
    {
        if (PlayerPrefs.HasKey("dataIndexRhyming")) { dataIndex = PlayerPrefs.GetInt("dataIndexRhyming"); }
        if (PlayerPrefs.HasKey("indexRhyming")) { index = PlayerPrefs.GetInt("indexRhyming"); }
        FillItems();
        Random(items);
    }
    //----
    
    void FillItems()
    {
            data = Resources.Load<TextAsset>("Text/PC_Home_Text_Assets/Rhyming/Rhyming_" + dataIndex);
            if (data != null)
        {
            // Splitting on '\n' turns a trailing newline into one more, empty line, which counts
            // toward the total.
            pice = data.text.Split('\n');

            // The line count must be a multiple of four; otherwise nothing is shown and the index
            // does not move.
            int remainder = pice.GetLength(0) % n;

            if (remainder == 0)
            {
                // Saved before advancing, so a restart shows this same group again.
                PlayerPrefs.SetInt("indexRhyming", index);

                for (int i = 0; i < n; i++)
                {
                    items[i].GetComponentInChildren<Text>().text = pice[i + index].ToString();

                    // The name records the correct position that Check compares against the
                    // sibling index.
                    items[i].name = i.ToString();

                }

                index += n;

                if (index == pice.GetLength(0))
                {

                    // Resources.Load returns null for a missing file, which tests false here.
                    if (Resources.Load<TextAsset>("Text/PC_Home_Text_Assets/Rhyming/Rhyming_" + (dataIndex + 1)))
                    {
                        dataIndex++;
                    }
                    else
                    {
                        dataIndex = 0;
                    }
                    index = 0;

                }
                else
                {
                    PlayerPrefs.SetInt("dataIndexRhyming", dataIndex);
                }
            }
            else
            {
                Debug.Log("в файле кратность не правильная");
            }


        }
        else
        {


            Debug.Log("da govno");
            // A missing file restarts from file 0 and shuffles here; the caller's own Random call
            // then shuffles again.
            dataIndex = 0;
            FillItems();
            Random(items);
        }


    }

    public void Check()
    {
        foreach (var o in items)
        {
            string itemName = o.name;
            int position = int.Parse(itemName);

            if (position == o.gameObject.transform.GetSiblingIndex())
            {
                counter++;
            }
        }

        if (counter == 4)
        {
            Debug.Log("inc");
            player.GetComponent<PlayerManagerInc>().RhymingInc();
            FillItems();
            Random(items);
        }
        else
        {
            player.GetComponent<PlayerManagerInc>().Panika_Dec();
        }

        // Reset so that each check counts from zero.
        counter = 0;
    }

    void Random(GameObject[] input)
    {
        int[] tempMassive = new int[4] { 0, 1, 2, 3 };
        // Only the reference is copied, but OrderBy returns a new array, so this still holds the
        // original order 0..3.
        int[] tempMassive2 = tempMassive;

        System.Random RND = new System.Random();

        tempMassive = tempMassive.OrderBy(x => RND.Next()).ToArray();

        // Slots are filled from the top, so each move leaves the slots above it as drawn: item i
        // ends at slot tempMassive[i].
        for (int i = 0; i < tempMassive.GetLength(0); i++)
        {
            input[System.Array.IndexOf(tempMassive, i)].transform.SetSiblingIndex(i);
        }
        // An unshuffled draw is replaced by a fixed order. With these four as the only siblings,
        // it becomes 2, 1, 0, 3, where only two items are in place.
        if (tempMassive2.SequenceEqual(tempMassive))
        {
            input[0].transform.SetSiblingIndex(2);
            input[1].transform.SetSiblingIndex(1);
            input[2].transform.SetSiblingIndex(0);
            input[3].transform.SetSiblingIndex(3);
            Debug.Log("Случилась хуйня ");
        }

    }

}
