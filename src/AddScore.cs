/*
 * Removes the object it is attached to one second after it starts.
 */
using UnityEngine;

public class AddScore : MonoBehaviour {


    void Start()
    {
        Invoke("DestroySelf",1.0f);
    }

    void DestroySelf()
    {
        Destroy(this.gameObject);
    }
}
