/*
 * Gives the chandelier a random sideways push and a chime when the pointer enters it, then ignores
 * further entries until Timer has counted time down to 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Chandelier : MonoBehaviour
{
    private Rigidbody2D rb;
    float time;

    [SerializeField] private AudioClip dzinClip;
    AudioSource dzinSource;
    void Start()
    {
        dzinSource = GetComponent<AudioSource>();
    }

    private void OnMouseEnter()
    {
        if ((time <= 0f))
        {
            rb = GetComponent<Rigidbody2D>();
            rb.AddForce(new Vector2(Random.Range(-1.5f, 1.5f), 0f), ForceMode2D.Impulse);
            time = 10f;
            dzinSource.PlayOneShot(dzinClip, 0.1f);
            StartCoroutine("Timer");
        }       
    }

    IEnumerator Timer()
    {
        while(true)
        {
            // The first decrement happens at once, so 10 reaches 0 after about 9 seconds.
            time -= 1;
            if(time <= 0)
            {
                StopCoroutine("Timer");
            }
            yield return new WaitForSeconds(1);
        }
    }
}
