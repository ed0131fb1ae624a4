using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns a car at the first point forever, one every cycle.
/// </summary>
public class CarMap : MonoBehaviour
{
    public GameObject car;
    public Transform[] points;
    public bool LeftToRight = false;
    // OnEnable is called each time the map is shown, after hiding stopped the loop
    void OnEnable()
    {
        StartCoroutine(Instatntiet());
    }
    IEnumerator Instatntiet()
    {
        while(true)
        {
            Instantiate(car, points[0].transform);
            // The int overload excludes the maximum, so the delay is always 4 seconds.
            yield return new WaitForSeconds(Random.Range(4,5));
        }
        
    }
}
