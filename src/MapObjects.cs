/*
 * Swaps a map marker between the defolt and inArea sprites each frame, based on ManagerScr's
 * name-matching MouseTarget, which also switches rooms when the marker is clicked.
 */
using UnityEngine;

public class MapObjects : MonoBehaviour {

    ManagerScr exem;
    SpriteRenderer SprRnr;
    Collider2D collider;

    public string Name;

    public Sprite defolt;
    public Sprite inArea;

    public GameObject p;
    public GameObject s;
    public GameObject h;

	// Use this for initialization
	void Start () {
        SprRnr = GetComponent<SpriteRenderer>();
        collider = GetComponent<BoxCollider2D>();
        SprRnr.sprite = defolt;
        // Needs a scene object named Manager that carries ManagerScr.
        GameObject go = GameObject.Find("Manager");
        exem = go.GetComponent<ManagerScr>();
    }
	
	// Update is called once per frame
	void Update () {
        // Name is compared with the hovered object's name; for example, Home_Map then opens Home.
        if(exem.MouseTarget(Input.mousePosition, collider, Name))
        {
            SprRnr.sprite = inArea;
        }
        else
        {
            SprRnr.sprite = defolt;
        }
	}
}
