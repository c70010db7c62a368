/*
 * Swaps the HUD weapon icon when a UIChangeWeaponIcon event arrives, shows the icon on GameStart
 * and hides it on PlayerDead. Handlers are registered in Awake and removed in OnDestroy. An event
 * without WeaponIndexArgs is ignored.
 */
using UnityEngine;

using UnityEngine.UI;
using System;

public class IconChangeWithWeaponChange : MonoBehaviour {

	public Sprite[] WeaponIcons;

	private Image ima;

	void Awake(){

		ima = GetComponent<Image>();

		NotificationCenter.Instance.AddEventHandler(EventEnums.UIChangeWeaponIcon,ReceiveSwitchWeaponIcon);

		NotificationCenter.Instance.AddEventHandler(EventEnums.GameStart,ReceiveGameStart);
		NotificationCenter.Instance.AddEventHandler(EventEnums.PlayerDead,ReceivePlayerDead);
	}

	void OnDestroy(){
		
		NotificationCenter.Instance.RemoveEventHandler(EventEnums.UIChangeWeaponIcon,ReceiveSwitchWeaponIcon);
		NotificationCenter.Instance.RemoveEventHandler(EventEnums.PlayerDead,ReceivePlayerDead);
		NotificationCenter.Instance.RemoveEventHandler(EventEnums.GameStart,ReceiveGameStart);
	}

	void ReceiveSwitchWeaponIcon(object obj,System.EventArgs args){

		if (args == null)
		{
			return ;	
		}
		
		WeaponIndexArgs weaponArgs = args as WeaponIndexArgs;

		if (weaponArgs == null)
		{
			return ;
		}

		// m_index is used directly as the array index, so WeaponIcons needs an entry for every
		// index that can be sent.
		ima.sprite = WeaponIcons[weaponArgs.m_index];
	}



	void ReceiveGameStart(object obj,System.EventArgs args){
		// Unity's overloaded equality treats a destroyed component as null, so a late event leaves
		// a destroyed icon alone.
		if (this == null)
		{
			return ;
		}
		gameObject.SetActive(true);
	}

	void ReceivePlayerDead(object obj,System.EventArgs args){
		if (this == null)
		{
			return ;
		}
		gameObject.SetActive(false);
	}
}
