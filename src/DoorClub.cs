/*
 * Makes a sprite act as a door. Each frame it shows the Enter sprite while the pointer is over it
 * and the Exit sprite otherwise. A left click on it switches the map from Map to Club through
 * ManagerScr. Both reactions need the main camera's Camera_resolution dreg flag to be true.
 */
using UnityEngine;

public class DoorClub : MonoBehaviour
{
    [SerializeField] private Sprite Exit;
    [SerializeField] private Sprite Enter;
    public GameObject ExManager;
    [SerializeField] AudioClip pressClip;
    AudioSource press;
    
    [SerializeField] GameObject preduprejdalka;
    Vector3 posPredu;

    void Start()
    {

        press = gameObject.AddComponent<AudioSource>();
        press.clip = pressClip;
        press.loop = false;
        press.playOnAwake = false;
        press.volume = 0.4f;
        // Remembers the warning panel's starting position so a click can put it back.
        posPredu = preduprejdalka.GetComponent<RectTransform>().localPosition;
    }

    // Update is called once per frame
    void Update()
    {

        // MouseTarget also handles the click, so it runs every frame and the door responds on the
        // frame the button goes down.
        if (MouseTarget(Input.mousePosition, GetComponent<PolygonCollider2D>()) && Camera.main.GetComponent<Camera_resolution>().dreg)
        {
            GetComponent<SpriteRenderer>().sprite = Enter;
        }
        else
        {
            GetComponent<SpriteRenderer>().sprite = Exit;
        }

    }

    /// <summary>
    /// Uses neither parameter. It casts a zero-length ray at the current mouse point and counts a
    /// hit only when the hit's Rigidbody2D sits on a GameObject with this object's name.
    /// </summary>
    public bool MouseTarget(Vector2 mousePos, Collider2D coll) //сравнение именити обьекта на которого нажали и обьекта подающая нажатие
    {

        RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
        if (hit.collider != null)
        {
            Rigidbody2D rigidBody = hit.transform.GetComponent<Rigidbody2D>();
            if (rigidBody != null)
            {
                if (rigidBody.gameObject.name == gameObject.name)
                {
                    // On the press frame it restores the warning panel, switches to the Club map
                    // and plays the clip once at the world origin.
                    if (Input.GetMouseButtonDown(0) && Camera.main.GetComponent<Camera_resolution>().dreg)
                    {
                        preduprejdalka.GetComponent<RectTransform>().localPosition = posPredu;
                        ExManager.GetComponent<ManagerScr>().MapSwitcher(ExManager.GetComponent<ManagerScr>().Map, ExManager.GetComponent<ManagerScr>().Club);
                        AudioSource.PlayClipAtPoint(pressClip, Vector3.zero, 0.4f);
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
        else
        {
            return false;
        }
    }
}
