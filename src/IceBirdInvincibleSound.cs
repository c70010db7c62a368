/*
 * Trigger volume that calls Dead on the XcPlayerBulletBase of any collider tagged Bullet that
 * enters it.
 */
using UnityEngine;
using PathologicalGames;
public class IceBirdInvincibleSound : MonoBehaviour
{
    private SpawnPool audioPool;
    // Use this for initialization
    void Start()
    {
        audioPool = PoolManager.Pools["Audio"];
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Bullet")
        {
            other.GetComponent<XcPlayerBulletBase>().Dead();
        }
    }
}
