/*
 * Holds one product entry's UI references, HP and energy gains, and a quantity.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_Holodilnik_home_produkt : MonoBehaviour {

    public Button itemButton;
    public Text nameOfItem, quantiny, description;
    public Image imageOfItem;

    public float IncHP, incEnergy;
    public int quantity;
}
