/*
 * Loads the weapon-change icon prefab under the in-camera UIScore object and hides it on Awake,
 * then deletes it when this object is destroyed. The icon stays hidden until a GameStart event
 * shows it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameMain : MonoBehaviour {

	private Transform mCacheTransform;

	private Transform UIScoreTransform;

	void Awake()
	{
		mCacheTransform = transform;
		
		// The camera rig is found by its full hierarchy path, so renaming or moving any node in
		// that path breaks Awake.
		UIScoreTransform = GameObject.Find("VR Player for Google Cardboard/TankAI/HeadPart/GunBase/Main Camera/UIScore").transform;
		
		XcInitialComponent();
	}
	
	void OnDestroy(){
		
		XcDestroyComponent();
	}


	void XcInitialComponent (){

		PLResourceManage.Instance.GetPrafab(ResourcePath.UIChangeWeaponIcon,UIScoreTransform).gameObject.SetActive(false);
	}
	
	void XcDestroyComponent (){
		PLResourceManage.Instance.DeletePrafab(ResourcePath.UIChangeWeaponIcon);
	}
}
