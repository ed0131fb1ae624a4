/*
 * Slides this RectTransform from the parent's child "Start" to its child "Finish" over
 * timeOfTravel seconds, then destroys the object.
 */
using UnityEngine;
using System.Collections;  //IMPORTANT ENUMERATOR
public class id : MonoBehaviour
{
    [HideInInspector]
    public int ID;
GameObject start;
GameObject finish;
RectTransform rectangle;
float currentTime;
float normalizedValue;
    float timeOfTravel=4.3f;
byte amountToMove=1;

  
    Vector3 s = Vector3.zero;

    // Use this for initialization
    void Start ()
    {





        rectangle = this.GetComponent<RectTransform>();
        // Transform.Find returns null when no such child exists, and reading gameObject then
        // throws.
        start = transform.parent.Find("Start").gameObject;
        finish = transform.parent.Find("Finish").gameObject;
      
        // Started by name so that StopCoroutine("LerpObject") can stop it.
        StartCoroutine("LerpObject");

    }

		
    IEnumerator LerpObject()
    {
       
           
            while (currentTime < timeOfTravel)
        {
     
                currentTime += Time.deltaTime;
                // At currentTime 2.15 of 4.3 this is 0.5, the midpoint; both endpoints are re-read
                // every frame, so moving Start or Finish changes the path mid-travel.
                normalizedValue = currentTime / timeOfTravel;

                rectangle.localPosition = Vector3.Lerp(start.GetComponent<RectTransform>().localPosition, finish.GetComponent<RectTransform>().localPosition, normalizedValue);//меняем позицию объекта
            

            if (currentTime >= timeOfTravel)
            {
                Destroy(gameObject);
                StopCoroutine("LerpObject");
            }
            yield return null;
        }

     
    }


}
