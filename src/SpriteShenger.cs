using UnityEngine;

public class SpriteShenger : MonoBehaviour {


    /// <summary>
    /// Default sprite and its alternative, both assigned in the Inspector.
    /// </summary>
    public Sprite Def;
    public Sprite Shange;

    SpriteRenderer sp;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
