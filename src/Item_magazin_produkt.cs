/*
 * Holds one shop button's image and texts, plus the numeric Price used when buying.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_magazin_produkt : MonoBehaviour
{
    public Button itemButton;
    public Image image;
    public Text name, price, Сharacteristic;

    public float Price;
}
