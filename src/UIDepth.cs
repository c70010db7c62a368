/*
 * Sets draw order once at Start. As UI it makes sure there is a Canvas, with sorting override set
 * to order. Otherwise it sets order on every Renderer on this object and its children.
 */
using UnityEngine;

public class UIDepth : MonoBehaviour {

    public int order;
    public bool isUI = true;

	// Use this for initialization
	void Start () {
        if (isUI)
        {
            var canvas = GetComponent<Canvas>();
            if (canvas == null)
            {
                canvas = gameObject.AddComponent<Canvas>();
            }
            canvas.overrideSorting = true;
            canvas.sortingOrder = order;
        }
        else
        {
           var childRenderers = GetComponentsInChildren<Renderer>();
           foreach (Renderer renderer in childRenderers)
           {
               renderer.sortingOrder = order;
           }
        }
       
	}
	
	
}
