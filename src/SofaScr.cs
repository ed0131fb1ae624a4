/*
 * Shows the inArea sprite while ManagerScr.MouseTarget, given the mouse position, this box
 * collider, the "Sofa" string and Menu, returns true, and the default sprite otherwise.
 */
using UnityEngine;

public class SofaScr : MonoBehaviour {


    public Sprite defolt;
    public Sprite inArea;
    public GameObject p;
    public GameObject s;
    public GameObject h;
    SpriteRenderer spriteRenderer;
     Vector2 MousePos;
    Collider2D collider;
    ManagerScr manager = new ManagerScr();
    public GameObject Menu;
    // Use this for initialization
    void Start () {

        spriteRenderer = GetComponent<SpriteRenderer>();
        spriteRenderer.sprite = defolt;
        // Update reads collider and spriteRenderer, so both must be cached here before the first
        // frame.
        collider = GetComponent<BoxCollider2D>();

    }
	
	// Update is called once per frame
	void Update () {

        if (manager.MouseTarget(Input.mousePosition, collider, "Sofa", Menu))
        {
            spriteRenderer.sprite = inArea;
        }
        else
        {
            spriteRenderer.sprite = defolt;
        }
    }
   
}
