using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Panel toggle: its state flips once at Start, and the exit button hides it.
/// </summary>
public class MenuManager : MonoBehaviour {

    [SerializeField] Button ExitButton;

    // Use this for initialization
    void Start () {
        // Because Active inverts the current state, an object enabled in the scene hides itself on
        // Start and stays hidden until something toggles it again.
        Active();
        ExitButton.onClick.AddListener(() => { Exit(this.gameObject); });
    }
	
	// Update is called once per frame
	void Update () {
        
    }

    /// <summary>
    /// Обратный вариант от SetActive
    /// </summary>
    public void Active()
    {
        this.gameObject.SetActive(!this.gameObject.activeSelf);
    }
    
    /// <summary>
    /// Деактивация игрового объекта
    /// </summary>
    public void Exit(GameObject gameOBJ)
    {
        gameOBJ.SetActive(false);
    }
}
