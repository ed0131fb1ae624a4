/*
 * Serializable data for one shop entry, which Inventar_magazin turns into a button and a price.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class item
{
    public string name;
    public string characteristick;
    public Sprite avatar;
    public float price;
    public float incHP;
    public float incEnergy;
}
