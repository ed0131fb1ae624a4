/*
 * Holds a player's stats and shows them in UI Text fields, formatting floats to two decimals.
 * Pressing A adds experience and then refreshes the display.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerManager : MonoBehaviour
{
    /////////////////////////// > NPM PLAYER STATS # <
    public Text Lev;
    public Text Exp;
    public Text Hp;
    public Text Intel;
    public Text Genious;
    public Text Rhyming;
    public Text Diction;

    // Уровень
    protected int level = 1;
    public float expereance = 1f;
    // Здоровье
    protected float healthPoints = 100f;
    // Интелект
    protected float intelligence = 1f;
    // Гениальность
    protected float genius = 1f;
    // Рифмованость
    protected float rhyming = 1; 
    // Диксия
    protected float diction = 1;

    protected float Limit = 10;

    
    void Start()
    {
        UpdateUI();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))    
        {
            // Example: expereance 1 becomes 1.35, shown as "1.35".
            expereance = Inc(expereance, 0.35f);
            UpdateUI();
        }
    }

    public float Inc(float value, float inc)
    {
        // The log prints the field before the caller assigns the result, so it shows the old value
        // next to the new one.
        value += inc;
        Debug.Log("pisyn" + expereance + " V "+ value);
        return value;
    }

    public void UpdateUI()
    {
        // The level is an int and is shown without the "0.00" format.
        Lev.text = level.ToString();
        Exp.text = expereance.ToString("0.00");
        Hp.text = healthPoints.ToString("0.00");
        Intel.text = intelligence.ToString("0.00");
        Genious.text = genius.ToString("0.00");
        Rhyming.text = rhyming.ToString("0.00");
        Diction.text = diction.ToString("0.00");
    }
}
