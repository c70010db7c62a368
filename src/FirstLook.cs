/*
 * Waits half a second after Start, then sets the object's local rotation to zero, which aligns it
 * with its parent.
 */
using UnityEngine;
using System.Collections;

public class FirstLook : MonoBehaviour {

    void Start()
    {
        StartCoroutine(lookAt());
    }

    void Update()
    {
    
    }
    IEnumerator lookAt()
    {
        yield return new WaitForSeconds(0.5f);

        transform.localEulerAngles = new Vector3(0, 0, 0);
    }
}
