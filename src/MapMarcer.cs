using UnityEngine;
using UnityEngine.UI;

public class MapMarcer : MonoBehaviour {

    Vector2 Position;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Moves this object to the raw screen-space pointer position, which suits a UI element
        // under a screen-space canvas.
        Position = Input.mousePosition;
        transform.position = Position;
	}
}
