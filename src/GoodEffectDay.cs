/*
 * Destroys its own GameObject about 0.8 seconds after its first frame.
 */
using UnityEngine;

public class GoodEffectDay : MonoBehaviour
{

    void Update()
    {
        Destroy(this.gameObject, 0.8F);
    }
}
