using UnityEngine;

/// <summary>
/// Removes its own GameObject after LiveTime seconds of frame time; a value of zero or less
/// destroys it on the first Update.
/// </summary>
public class DestroyByTime : MonoBehaviour {

    public float LiveTime = 2f;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        LiveTime -= Time.deltaTime;
        if (LiveTime <= 0)
        {
            Destroy(gameObject);
        }
	}
}
