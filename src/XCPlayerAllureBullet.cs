/*
 * A lure bullet: on hitting an Enemy-tagged object by collision or trigger, it makes that enemy
 * GameManager's AllureTarget for AllureTime seconds and then dies. It deals no damage in either
 * handler.
 */
using UnityEngine;

public class XCPlayerAllureBullet : XcPlayerBulletBase {
    public float AllureTime = 5f;

    protected override void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Enemy")
        {
            GameManager.instance.AllureTarget = collision.gameObject.transform;
            GameManager.instance.AllureTime  = AllureTime;
            Dead();
        }
    }
    protected override void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "Enemy")
        {
            GameManager.instance.AllureTarget = collider.gameObject.transform;
            GameManager.instance.AllureTime = AllureTime;
            Dead();
        }
    }
}
