/*
 * Each frame, shows the inArea sprite while the mouse is over the object named st and none of p, s
 * and h is active, and the defolt sprite otherwise.
 */
using UnityEngine;

public class HomeSpriteChanger : MonoBehaviour
{
    SpriteRenderer current;
    GameObject Menu;
    Vector2 MousePos;
    Collider2D collider;
    public Sprite defolt, inArea;

    public GameObject p, s, h;
    public string st;

    ManagerScr manager = new ManagerScr();

    // Use this for initialization
    void Start()
    {
        // The SpriteRenderer on this GameObject must exist, since Update writes its sprite every
        // frame.
        current = this.GetComponent<SpriteRenderer>();
        current.sprite = defolt;
        collider = GetComponent<PolygonCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (MouseTarget(Input.mousePosition, collider, st) && !p.activeSelf && !s.activeSelf && !h.activeSelf)
        {
            current.sprite = inArea;
        }
        else
        {
            current.sprite = defolt;
        }
    }

    /// <summary>
    /// Returns true only when the mouse's world point hits a collider whose object has a
    /// Rigidbody2D and is named NameOBJ. It reads the live Input.mousePosition.
    /// </summary>
    public bool MouseTarget(Vector2 mousePos, Collider2D coll, string NameOBJ)
    {
        // A zero-length ray returns the collider at that point. Camera.main must exist.
        RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

        if (hit.collider != null)
        {
            Rigidbody2D hitObj = hit.transform.GetComponent<Rigidbody2D>();
            if (hitObj != null)
            {
                if (hitObj.gameObject.name == NameOBJ)
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                    }
                    return true;
                    
                }
                else
                {
                    return false;
                }
                
            }
            else
            {
                return false;
            }
            
        }

        return false;
    }
}
