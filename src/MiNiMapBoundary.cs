/*
 * Shows minimap icons only while they overlap this trigger. On enter and on exit it rewrites the
 * alpha of the icon's UI Image and keeps its red, green and blue. Colliders not tagged MiNiMapIcon
 * are ignored.
 */
using UnityEngine;
using UnityEngine.UI;
public class MiNiMapBoundary : MonoBehaviour {

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "MiNiMapIcon")
        {
            Color color = other.GetComponent<Image>().color;
            other.GetComponent<Image>().color = new Color(color.r, color.g, color.b, 255);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "MiNiMapIcon")
        {
            Color color = other.GetComponent<Image>().color;
            other.GetComponent<Image>().color = new Color(color.r, color.g, color.b, 0);
        }
    }
}
