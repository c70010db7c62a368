/*
 * ChangeWeapon null-checks mAILook and has no other effect.
 */
using UnityEngine;

public class PLUIWeaponChange : MonoBehaviour
{
    public MonoBehaviour mAILook;

    public void ChangeWeapon(int weaponIndex)
    {
        if (mAILook != null)
        {

        }
    }
}
