/*
 * Draws an editor gizmo, a wire sphere of radius 2, at this object's position.
 */
using UnityEngine;

public class DrawPoint : MonoBehaviour {

    private void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(this.transform.position,2f);
    }
}
