/*
 * Pans this object horizontally while the right mouse button or a first touch drags, and keeps the
 * view within the horizontal extent of the Room sprite. Start measures the room's edges and the
 * view width. LateUpdate moves x from the drag anchor, forces y to 0 and then clamps. Without a
 * Room, Start sets the orthographic size from the screen height and PixelstoUnit instead.
 */
using UnityEngine;

public class Camera_resolution : MonoBehaviour
{
    public float Min;
    public float Max;
    public GameObject Room;
    private Vector3 ResetCamera;
    private float MinX;
    private float MaxX;
    private float CameraMinX, CameraMaxX;
    private Vector3 D, O;
    private Vector3 mouseOrigin;
    public float PixelstoUnit = 100;
    private Vector3 StartPoint = Vector3.zero;
    private Vector3 Curr = Vector3.zero;
    public bool dreg = true;
    
    // Start is called before the first frame update
    void Start()
    {
        
        
        ResetCamera = Camera.main.transform.position;
        if (Room != null)
        {
            SpriteRenderer rendererSprite = Room.GetComponent<SpriteRenderer>();
            MinX = rendererSprite.bounds.min.x;
            MaxX= rendererSprite.bounds.max.x;
            float worldScreenHeight = Camera.main.orthographicSize * 2f;
            // Holds the full view width in world units; the clamp uses half of it on each side.
            CameraMinX = worldScreenHeight * Screen.width / Screen.height;
        }
        else
        {
            Debug.Log("Camera in standart resolution");
            // A screen height of 1080 with PixelstoUnit 100 gives size 5.4, so one world unit
            // spans 100 pixels.
            Camera.main.orthographicSize = ((float)(Screen.height / PixelstoUnit) / 2);
        }
    
    }

    // Update is called once per frame
    private void LateUpdate()
    {
        if (Input.GetMouseButtonDown(1) && dreg )
        {
            mouseOrigin = MousePos();
        }

        if (Input.GetMouseButton(1) && dreg)
        {
            Vector3 cameraMove = MousePos() - gameObject.transform.position;
            // Camera at 0, press at world x 2 (offset 2), pointer now at offset 1: the camera goes
            // to 1, so the scene follows the pointer.
            gameObject.transform.position = new Vector3(mouseOrigin.x - cameraMove.x, 0 ,transform.position.z);
        }
        // Runs every frame, keeping each screen edge inside the room's edges; with no Room all
        // bounds are 0, so x stays at 0.
        gameObject.transform.position = new Vector3(Mathf.Clamp(transform.position.x,MinX +CameraMinX/2f, MaxX-CameraMinX/2f), transform.position.y, transform.position.z);

        if (Input.touchCount > 0)
        {
            // A touch that begins or holds still sets the anchor that the following move drags from.
            if ((Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Stationary) && dreg )
            {
                mouseOrigin = MousePos();
            }
        }

        if (Input.touchCount > 0)
        {
            if ((Input.GetTouch(0).phase == TouchPhase.Moved ) && dreg )
            {
                Debug.Log("Touch");
                Vector3 cameraMove = MousePos() - gameObject.transform.position;
                gameObject.transform.position = new Vector3(mouseOrigin.x - cameraMove.x, 0 ,transform.position.z);
                gameObject.transform.position = new Vector3(Mathf.Clamp(transform.position.x,MinX + CameraMinX/2f, MaxX-CameraMinX/2f), transform.position.y, transform.position.z);
            }
        }
        
    }

    private Vector3 MousePos()
    {
        return Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }
}
