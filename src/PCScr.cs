/*
 * Highlights the PC object while it is hovered and opens Menu on click, by asking ManagerScr's
 * tag-matching MouseTarget each frame with the tag "PC".
 */
using UnityEngine;

public class PCScr : MonoBehaviour {

    public Sprite defolt;
    public Sprite inArea;
    ManagerScr manager = new ManagerScr();
    SpriteRenderer spriteRenderer;
    Collider2D collider;

    public GameObject Menu;

    public GameObject p;
    public GameObject s;
    public GameObject h;

    // Use this for initialization
    void Start () {
        spriteRenderer = GetComponent<SpriteRenderer>();
        spriteRenderer.sprite = defolt;
        collider = GetComponent<Collider2D>();

        
    }
	
	// Update is called once per frame
	void Update () {
        // A hovered object counts only if its Rigidbody2D's object carries the PC tag; a left
        // click in that frame also activates Menu.
        if (manager.MouseTarget(Input.mousePosition, collider, "PC", Menu))
        {
            spriteRenderer.sprite = inArea;
        }
        else
        {
            spriteRenderer.sprite = defolt;
        }
    }
}
