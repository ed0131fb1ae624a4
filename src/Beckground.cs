/*
 * Scales this object to the main orthographic camera's visible area at Start, or to a percentage
 * of that area through the overload, and returns the scale it set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Beckground : MonoBehaviour
{
    void Start()
    {
        Size();
    }

    // Update is called once per frame
    void Update()
    {

    }
    public Vector3 Size()
    {
        float worldScreenHeight = Camera.main.orthographicSize * 2f;
        // Width follows the aspect ratio: orthographic size 5 at 1920x1080 gives 10 by about 17.78
        // units.
        float worldScreenWidth = worldScreenHeight * Screen.width / Screen.height;
        Vector3 size = new Vector3(worldScreenWidth, worldScreenHeight, 1);
        transform.localScale = size;
        return size;

    }
    public Vector3 Size(float ProcentX, float ProcentY)
    {
        float worldScreenHeight = Camera.main.orthographicSize * 2f;
        float worldScreenWidth = worldScreenHeight * Screen.width / Screen.height;
        Vector3 size = new Vector3((worldScreenWidth*(ProcentX/100f)), (worldScreenHeight*(ProcentY/100f)), 1);
        transform.localScale = size;
        return size;
    }
}
