/*
 * Each frame, shows the Enter sprite while the mouse is over this object and panelOfProduction is
 * hidden, and the Exit sprite otherwise. A left click on it calls MapSwitcher on the ManagerScr of
 * ExManager, passing that manager's Map and Magaz. The click counts only when panelOfProduction is
 * hidden and both the level and playerPropertis animators are in the state named "New State". A
 * click also plays the press clip.
 */
using UnityEngine;

public class MagazDoor : MonoBehaviour
{
    [SerializeField] private Sprite Exit;
    [SerializeField] private Sprite Enter;

    public GameObject ExManager;

    [SerializeField]
    private GameObject panelOfProduction;
    [SerializeField] private AudioClip pressClip;
    private AudioSource pressSource;
    [SerializeField] GameObject playerPropertis;
    [SerializeField] GameObject level;

    // Use this for initialization
    void Start()
    {
        pressSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (MouseTarget(Input.mousePosition, GetComponent<PolygonCollider2D>()) && !panelOfProduction.activeSelf)
        {
            this.GetComponent<SpriteRenderer>().sprite = Enter;
        }
        else
        {
            this.GetComponent<SpriteRenderer>().sprite = Exit;
        }
    }

    public bool MouseTarget(Vector2 mousePos, Collider2D coll)
    {
        // A zero-length ray returns the collider under the mouse's world point. Camera.main must
        // exist.
        RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

        if (hit.collider != null)
        {
            Rigidbody2D hitObj = hit.transform.GetComponent<Rigidbody2D>();
            if (hitObj != null)
            {
                // Matched by name, so any Rigidbody2D object that shares this GameObject's name
                // also counts.
                if (hitObj.gameObject.name == this.gameObject.name)
                {
                    if (Input.GetMouseButtonDown(0) && !panelOfProduction.activeSelf)
                    {
                        // Both checks look at layer 0 only.
                        if (level.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("New State"))
                        {
                            if (playerPropertis.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("New State"))
                            {
                                // PlayClipAtPoint plays through a temporary source at the world
                                // origin.
                                AudioSource.PlayClipAtPoint(pressClip, Vector3.zero, 0.4F);
                                ExManager.GetComponent<ManagerScr>().MapSwitcher(ExManager.GetComponent<ManagerScr>().Map, ExManager.GetComponent<ManagerScr>().Magaz);
                            }
                        }
                    }
                    // Reports the hover even when the click was ignored, so the sprite still
                    // changes.
                    return true;
                }
                return false;
            }
            else
            {
                return false;
            }

        }

        return false;
    }
}
