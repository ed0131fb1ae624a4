/*
 * Makes this sprite a clickable door to Home. Each frame Update calls MouseTarget, showing Enter
 * on hover and Exit otherwise. MouseTarget also handles the left click, playing the press clip and
 * having ManagerScr switch from Map to Home. The hover highlight and the click both need butman
 * not inMovtion and the camera's dreg set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Door_Home : MonoBehaviour
{
    [SerializeField] private Sprite Exit;
    [SerializeField] private Sprite Enter;
    public GameObject ExManager;

    [SerializeField] private GameObject butman;
    [SerializeField] private GameObject camera;
    [SerializeField] private AudioClip pressClip;
    private AudioSource press;
    void Start()
    {
        // Sets up a non-looping audio source for the press sound at 0.4 volume.
        press = gameObject.AddComponent<AudioSource>();
        press.clip = pressClip;
        press.loop = false;
        press.playOnAwake = false;
        press.volume = 0.4f;
    }

    // Update is called once per frame
    void Update()
    {
        if(MouseTarget(Input.mousePosition, GetComponent<PolygonCollider2D>()) && !butman.GetComponent<Butman>().inMovtion && camera.GetComponent<Camera_resolution>().dreg)
        {
            GetComponent<SpriteRenderer>().sprite = Enter;
        }
        else{
            GetComponent<SpriteRenderer>().sprite = Exit; 
        }
    }

    /// <summary>
    /// Ignores its parameters: it raycasts at the cursor's world point with zero direction and
    /// matches the hit Rigidbody2D's object by name, so any same-named object counts.
    /// </summary>
    public bool MouseTarget(Vector2 mousePos, Collider2D coll)
    {
	    var raycast = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
	    if (raycast.collider != null)
	    {
		    var rig2D = raycast.transform.GetComponent<Rigidbody2D>();
		    if (rig2D != null)
		    {
			    if (rig2D.gameObject.name == gameObject.name)
			    {
                    if(Input.GetMouseButtonDown(0) && !butman.GetComponent<Butman>().inMovtion && camera.GetComponent<Camera_resolution>().dreg)
                    {
                       AudioSource.PlayClipAtPoint(pressClip, Vector3.zero, 0.4f);
                       ExManager.GetComponent<ManagerScr>().MapSwitcher(ExManager.GetComponent<ManagerScr>().Map, ExManager.GetComponent<ManagerScr>().Home);
                    }

				    return true;
			    }

			    return false;
		    }

		    return false;
	    }

	    return false;
    }
}
