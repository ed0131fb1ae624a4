/*
 * Toggles the sofa and notifies Butman's component; enabling it starts the player's Sleeping
 * coroutine on this object and sets the camera's dreg flag to false.
 */
using UnityEngine;

public class Sofa : MonoBehaviour {

    float time;
    public GameObject player;

    Vector3 currentSize;
     Vector3 startSize;

    [SerializeField]
    private GameObject  Butman;
    [SerializeField]
    private GameObject camera;

    public void Activation () {
		Debug.Log(gameObject.activeSelf);
        gameObject.SetActive(!gameObject.activeSelf);

        Butman.GetComponent<Butman>().StateChangerSopha();
	}

    private void OnEnable()
    {
        Debug.Log("Спит сука");

        // The coroutine runs on this object, so deactivating the sofa through Activation stops it.
        StartCoroutine(player.GetComponent<PlayerManagerInc>().Sleeping());
        camera.GetComponent<Camera_resolution>().dreg = false;
    }
}
