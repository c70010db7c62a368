/*
 * Sets GameManager.IsDevastate when shot, then explodes like any item.
 */
using UnityEngine;

public class LightingBoom : ItemBase {
	
	
	public override void Function (){
		GameManager.instance.IsDevastate = true;
		base.Function ();

	}



}
