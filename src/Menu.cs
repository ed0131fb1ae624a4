using UnityEngine;

public class Menu : MonoBehaviour {

    public GameObject BGN; //Обект в котором лежит фон
    public Beckground bgrn = new Beckground();
    // Use this for initialization
    void Start()
    {
        // bgrn is tested through Unity's implicit bool conversion, which is false for an object
        // that was never created as a live component.
        if(bgrn && BGN != null)
        {
            BGN.transform.localScale = bgrn.Size(5f, 8f);
            transform.localScale = bgrn.Size();
        }
        
    }
	
	// Update is called once per frame
	void Update () {
        
    }
}
