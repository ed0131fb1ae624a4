/*
 * Controls an enemy-choice panel that pages sideways between two positions. Start also shows or
 * hides each enemy entry's "otpizdil" child, depending on whether a PlayerPrefs key made of the
 * entry's name plus "Star" exists.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;
using System;
using Random = UnityEngine.Random;
using UnityEngine.AI;

public class PanelShoiseEnemy : MonoBehaviour
{
    public Text comparison;

    public GameObject playerScript;

    public Button next;
    public Button back;

    [SerializeField] private GameObject enamyPanel;
    [SerializeField] private GameObject TaktikPanel;

    private GameObject ParentOfAllEnamys;

    private void Start()
    {
        next.onClick.AddListener(delegate { Next(); });
        back.onClick.AddListener(delegate { Back(); });

        TaktikPanel.GetComponent<RectTransform>().localPosition = new Vector2(0, 0);

        // Takes the first child four levels down; the hierarchy must keep that shape, or GetChild
        // throws.
        ParentOfAllEnamys = transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).gameObject;

        foreach (Transform child in ParentOfAllEnamys.transform)
        {
            if (!PlayerPrefs.HasKey(child.name + "Star"))
            {
                // Transform.Find returns null when no child named "otpizdil" exists, so every
                // enemy entry needs that child.
                child.gameObject.transform.Find("otpizdil").gameObject.SetActive(false);
            }
            else
            {
                child.gameObject.transform.Find("otpizdil").gameObject.SetActive(true);
            }
        }
    }

    public void Next()
    {
        // Shifts the panel left by half its rect's left edge. For a 1600-wide rect with a centred
        // pivot, xMin is -800, so x becomes -400.
        GetComponent<RectTransform>().localPosition = new Vector2(GetComponent<RectTransform>().rect.xMin / 2, 0);
    }

    /// <summary>
    /// Moves the panel back to x = 0, the first page.
    /// </summary>
    public void Back()
    {
        GetComponent<RectTransform>().localPosition = new Vector2(0, 0);
    }
}
