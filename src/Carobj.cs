/*
 * Drives a car along the points of the CarMap found by the tag field, with one of three random
 * sprites, turning at each waypoint and destroying itself at the last one.
 */
using UnityEngine;

public class Carobj : MonoBehaviour
{
    public Sprite one, two, tree;
    
    private Transform[] points;
    public bool LeftToRight = false;
    private int index = 0;
    private CarMap path;
    public string tag;
    private float Speed = 2.0f;

    void Start()
    {
        // The int upper bound is exclusive, so rand is 1, 2 or 3.
        int rand = Random.Range(1, 4);
        if(rand == 1)
        {
            GetComponent<SpriteRenderer>().sprite = one;
        }
        else if (rand == 2)
        {
            GetComponent<SpriteRenderer>().sprite = two;
        }
        else GetComponent<SpriteRenderer>().sprite = tree;
        GameObject townMap = GameObject.FindWithTag(tag);
        CarMap comp = townMap.GetComponent<CarMap>();
        points = comp.points;
    }
    private void Update()
    {
        Moving(points);
    }
    public void Moving(Transform[] dots)
    {
        int dotslenght = dots != null ? dots.GetLength(0) : 0;
        if ((dots != null) && (dotslenght > 0))
        {
            float distance = Vector3.Distance(transform.position, dots[index].transform.position);
            transform.position = Vector3.MoveTowards(transform.position, dots[index].transform.position, Time.deltaTime * Speed);
            
            // Within 0.1 of the current point the car targets the next one; index stops at the
            // last point.
            if ((distance <= 0.1f) && (index < (dotslenght - 1)))
            {
                index++;
                Vector3 rot = dots[index].transform.position - transform.position;
                // The direction is negated, so the sprite's local negative x axis ends up facing
                // the next point.
                float rotZ = Mathf.Atan2(-rot.y, -rot.x) * Mathf.Rad2Deg;
                transform.rotation = Quaternion.AngleAxis(rotZ, Vector3.forward);
            }

            // MoveTowards lands exactly on its target, so this equality becomes true on arrival.
            if (transform.position == dots[dotslenght - 1].transform.position)
            {
                Destroy(gameObject);
            }
        }
        else
        {
            Debug.Log("еб твою мать");
        }
    }
}
