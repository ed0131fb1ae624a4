/*
 * On start, sets Animator float ID 0 to 0.3–1 and scales x and y independently by 0.5–1.
 */
using UnityEngine;

public class TreeMap : MonoBehaviour {

	// Use this for initialization
	void Start () {
        GetComponent<Animator>().SetFloat(0, Random.Range(0.3f, 1f));
        transform.localScale = new Vector3(Random.Range(0.5f, 1f), Random.Range(0.5f, 1f));

    }
}
