/*
 * Holds an enemy's level and numeric stats as Inspector-editable public fields.
 */
using UnityEngine;

public class Enamys : MonoBehaviour
{
    public int level;
    public float intelligence;
    public float genius;
    public float rhyming, diction;
}
