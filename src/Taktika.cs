/*
 * Holds a level number and a name, both set from outside.
 */
using UnityEngine;

public class Taktika : MonoBehaviour {
    public int levelToOpen;
    public string name;

}
