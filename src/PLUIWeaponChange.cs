using UnityEngine;

public class PLUIWeaponChange : MonoBehaviour
{
    /// <summary>
    /// PLAILook reference, assigned from outside this class.
    /// </summary>
    public PLAILook mAILook;

    public void ChangeWeapon(int weaponIndex)
    {
        if (mAILook != null)
        {

        }
    }
}
