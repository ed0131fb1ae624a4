/*
 * Holds references to one book row's image, button, texts and progress bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class Genius_Item : MonoBehaviour
{
    public Image item;
    public Button read;
    public Image picture;
    public Text name;
    public Image progressBar;
}
