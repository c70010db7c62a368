/*
 * Rotates its object each physics step at rot_speed values in degrees per second on x, y and z. In
 * local mode, only rot_speed_x is used, as the rate about the up axis.
 */
using UnityEngine;

public class RotateGameObject : MonoBehaviour {

	public float rot_speed_x;
	public float rot_speed_y;
	public float rot_speed_z;
	public bool local;

	void Start () {
	
	}
	
	void FixedUpdate () {
		if (local) {
			transform.RotateAroundLocal (Vector3.up, Time.fixedDeltaTime * rot_speed_x);
		} else {
			transform.Rotate (Time.fixedDeltaTime * new Vector3(rot_speed_x, rot_speed_y, rot_speed_z));
		}
	}
}
