/*
 * Highlights a shop shelf sprite while the pointer is over it and opens a panel on click, but only
 * while the camera's Camera_resolution.dreg flag is true. Update polls MouseTarget every frame,
 * and MouseTarget does two jobs: it reports the hover, and on a left click in that same frame it
 * shows panel and plays the press sound. The ex button's ExitPanel hides panel again and sets dreg
 * back to true.
 */
using UnityEngine;
using UnityEngine.UI;
using Stores;
using UnityEngine.Purchasing;

public class Magazin_Polki : MonoBehaviour {
    [SerializeField] private GameObject camera; // Ссылка на обект камеру 

    [SerializeField] private Sprite Exit; // Спрайт картинка не в зоне нажатия
    [SerializeField] private Sprite Enter; // Спрайт картинка в зоне нажатия

    public GameObject panel; // Окно-панель

    [SerializeField] private Button ex; // Кнопка выхода

    [SerializeField] private AudioClip pressclip; // Звук нажатия
    private AudioSource press; // Компонент звука нажатия

    [SerializeField] private GameObject panelUp;// Панель денег
    [SerializeField] private GameObject level; // Панель уровня

    // Use this for initialization
    void Start () {
        // Needs an AudioSource on this same object; both the click and ExitPanel play pressclip
        // through it.
        press = GetComponent<AudioSource>();
        ex.onClick.AddListener(() => { ExitPanel(); });
        panel.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
        // MouseTarget is evaluated first, so its click handling runs every frame; dreg then also
        // gates the highlight sprite.
        if (MouseTarget(Input.mousePosition, GetComponent<PolygonCollider2D>()) && camera.GetComponent<Camera_resolution>().dreg == true)
        {
            GetComponent<SpriteRenderer>().sprite = Enter;
        }
        else
        {
            GetComponent<SpriteRenderer>().sprite = Exit;
        }
    }

    public bool MouseTarget(Vector2 mousePos, Collider2D coll)
    {
        // A zero-direction ray only tests the point under the cursor, so neither parameter is
        // read; the hit matches when its object has a Rigidbody2D and the same name as this
        // object.
        RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

        if (hit.collider != null)
        {
            Rigidbody2D rb = hit.transform.GetComponent<Rigidbody2D>();

            if (rb != null)
            {
                if (rb.gameObject.name == this.gameObject.name)
                {
                    if (Input.GetMouseButtonDown(0) && camera.GetComponent<Camera_resolution>().dreg == true)
                    {
                        panel.SetActive(true);
                        press.PlayOneShot(pressclip, 0.4f);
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

    private void ExitPanel()
    {
        press.PlayOneShot(pressclip, 0.4f);
        camera.GetComponent<Camera_resolution>().dreg = true;
        panel.SetActive(false);
    }
}
