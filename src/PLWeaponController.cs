/*
 * Extends WeaponController with a trial weapon named weapon_tempt that is removed after limited
 * use. Awake runs the base Awake, builds one WeaponProperty per WeaponLists entry in the same
 * order and records the trial weapon's index. It then subscribes to notifications and disables the
 * component until GameStart; PlayerDead disables it again. Shots are counted only while the trial
 * weapon is current, and SwitchWeapon notifications go straight to the base.
 */
using UnityEngine;
using System.Collections.Generic;

public class PLWeaponController : WeaponController
{
    public class WeaponProperty
    {
        public float UseTime;
        public int ShootNums;
    }

    Transform cacheTransform;

    List<WeaponProperty> mAllWeaponProperty = new List<WeaponProperty>();

    readonly string WeaponTemptName = "weapon_tempt";
    /// <summary>
    /// -1 means no trial weapon was found or it has been destroyed.
    /// </summary>
    int indexOfWeaponTempt = -1;
    readonly int MAXTEMPTSHOOTNUM = 5;

    void Awake()
    {
        cacheTransform = transform;

        base.Awake();

        for (int index = 0; index < WeaponLists.Length; ++index)
        {
            mAllWeaponProperty.Add(new WeaponProperty());

            // If several entries share the name, the last one wins.
            if (WeaponTemptName.CompareTo(WeaponLists[index].name) == 0)
                indexOfWeaponTempt = index;
        }

        NotificationCenter.Instance.AddEventHandler(EventEnums.WeaponShoot, ReceiveWeaponShoot);
        NotificationCenter.Instance.AddEventHandler(EventEnums.PlayerDead, ReceivePlayerDead);
        NotificationCenter.Instance.AddEventHandler(EventEnums.GameStart, ReceiveGameStart);

        NotificationCenter.Instance.AddEventHandler(EventEnums.SwitchWeapon, ReceiveSwitchWeapon);

        enabled = false;
    }

    void OnDestroy()
    {
        NotificationCenter.Instance.RemoveEventHandler(EventEnums.WeaponShoot, ReceiveWeaponShoot);
        NotificationCenter.Instance.RemoveEventHandler(EventEnums.PlayerDead, ReceivePlayerDead);
        NotificationCenter.Instance.RemoveEventHandler(EventEnums.GameStart, ReceiveGameStart);

        NotificationCenter.Instance.RemoveEventHandler(EventEnums.SwitchWeapon, ReceiveSwitchWeapon);
    }

    void ReceiveWeaponShoot(object obj, System.EventArgs args)
    {
        //判断体验枪是否消耗完毕
        if (CurrentWeapon == indexOfWeaponTempt)
        {
            // Shots 1 to 5 keep the weapon; the sixth pushes the count past MAXTEMPTSHOOTNUM and
            // destroys it.
            mAllWeaponProperty[indexOfWeaponTempt].ShootNums++;
            if (mAllWeaponProperty[indexOfWeaponTempt].ShootNums > MAXTEMPTSHOOTNUM)
            {
                DestroyImmediate(WeaponLists[indexOfWeaponTempt].gameObject);
                // The slot is nulled rather than removed, so the other weapons keep their indices
                // in both parallel lists.
                WeaponLists[indexOfWeaponTempt] = null;
                indexOfWeaponTempt = -1;
            }
            // Re-runs the base initialisation after every counted shot, not only after removal.
            base.Awake();
        }
    }

    void ReceivePlayerDead(object obj, System.EventArgs args)
    {
        enabled = false;
    }

    void ReceiveGameStart(object obj, System.EventArgs args)
    {
        enabled = true;
    }

    void ReceiveSwitchWeapon(object obj, System.EventArgs args)
    {
        SwitchWeapon();
    }
}
