using UnityEngine;
using PathologicalGames;

/// <summary>
/// Holds the player's weapons and shows only the current one. While enabled, each headset click
/// (OnSingleClick) fires the current weapon along its forward with bullets from the
/// "PlayerBullet" pool, in the style GameManager.PlayerAttackStyle names, and raises WeaponShoot.
/// </summary>
public class WeaponController : MonoBehaviour
{
    public GameObject[] WeaponLists;
    /// <summary>
    /// The bullet prefab each weapon fires in NormalShot, at the same index as WeaponLists.
    /// </summary>
    public GameObject[] WeaponBullets;
    public GameObject GrapeBullet;
    public int GrapeCount = 5;
    public float GrapeAngle = 5f;
    public GameObject ExplosionBullet;
    public int CurrentWeapon;

    /// <summary>
    /// May run again after a slot of WeaponLists was nulled: it then moves to the next remaining
    /// weapon.
    /// </summary>
    protected void Awake()
    {
        if (WeaponLists[CurrentWeapon] == null)
        {
            SwitchWeapon();
        }
        else
        {
            ShowCurrentWeapon();
        }
    }

    void OnEnable()
    {
        NotificationCenter.Instance.AddEventHandler(EventEnums.OnSingleClick, ReceiveOnSingleClick);
    }

    void OnDisable()
    {
        NotificationCenter.Instance.RemoveEventHandler(EventEnums.OnSingleClick, ReceiveOnSingleClick);
    }

    public void SwitchWeapon()
    {
        for (int step = 1; step <= WeaponLists.Length; step++)
        {
            int index = (CurrentWeapon + step) % WeaponLists.Length;
            if (WeaponLists[index] != null)
            {
                CurrentWeapon = index;
                break;
            }
        }
        ShowCurrentWeapon();
        NotificationCenter.Instance.NotifyEvent(EventEnums.UIChangeWeaponIcon, new WeaponIndexArgs(CurrentWeapon));
    }

    private void ShowCurrentWeapon()
    {
        for (int i = 0; i < WeaponLists.Length; i++)
        {
            if (WeaponLists[i] != null)
            {
                WeaponLists[i].SetActive(i == CurrentWeapon);
            }
        }
    }

    private void ReceiveOnSingleClick(object obj, System.EventArgs args)
    {
        if (GameManager.instance.isGamePause)
        {
            return;
        }
        Transform weapon = WeaponLists[CurrentWeapon].transform;
        if (GameManager.instance.PlayerAttackStyle == XCPlayerController.AttackStyle.Grapeshot)
        {
            // A flat fan of GrapeCount bullets, GrapeAngle degrees apart, centred on the forward.
            for (int i = 0; i < GrapeCount; i++)
            {
                Transform bullet = Shoot(GrapeBullet, weapon);
                bullet.Rotate(0f, (i - (GrapeCount - 1) * 0.5f) * GrapeAngle, 0f);
            }
        }
        else if (GameManager.instance.PlayerAttackStyle == XCPlayerController.AttackStyle.BoomShot)
        {
            Shoot(ExplosionBullet, weapon);
        }
        else
        {
            Shoot(WeaponBullets[CurrentWeapon], weapon);
        }
        NotificationCenter.Instance.NotifyEvent(EventEnums.WeaponShoot, null);
    }

    private Transform Shoot(GameObject bulletPrefab, Transform weapon)
    {
        Transform bullet = PoolsManagerHelper.InstaniateFromPoolsManager(PoolManager.Pools["PlayerBullet"], bulletPrefab);
        bullet.position = weapon.position;
        bullet.rotation = weapon.rotation;
        return bullet;
    }
}
