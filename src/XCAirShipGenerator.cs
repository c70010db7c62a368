/*
 * Spawns an airship at this position every GeneratorTime seconds, turned to -180 degrees in yaw.
 * Spawning stops when the player-dead event arrives. After countMax spawns it pauses until
 * CounterDiscountTime seconds at the cap free one slot. Because the timer starts at 50, with
 * GeneratorTime 10 the first ship appears on the first unfrozen frame.
 */
using UnityEngine;

public class XCAirShipGenerator : MonoBehaviour 
{
    private float m_timer = 50f;
    public GameObject AirShip;
    public float GeneratorTime = 10f;
    public int countMax = 5;
    private int m_counter = 0;
    public float CounterDiscountTime = 50f;
    private float m_discountTimer;

    void Awake()
    {
        NotificationCenter.Instance.AddEventHandler(EventEnums.PlayerDead, ReceivePlayerDead);
    }

	void Update () 
    {
        if (GameManager.instance.TimeFreeze == true)
        {
            return;
        }
        m_timer += Time.deltaTime;
        if (m_counter >= countMax)
        {
            m_discountTimer += Time.deltaTime;
        }
        // When m_discountTimer reaches CounterDiscountTime, the counter drops by one. m_timer has
        // kept running meanwhile, so a ship spawns in the same frame and the discount timer
        // resets.
        if (m_discountTimer >= CounterDiscountTime)
        {
            m_counter -= 1;
        }
        if (m_counter >= countMax)
        {
            return;
        }
        if (m_timer >= GeneratorTime)
        {
            m_timer = 0f;
            m_discountTimer = 0f;
            m_counter++;
            GameObject airShip = Instantiate(AirShip, this.transform.position, Quaternion.identity) as GameObject;
            airShip.transform.localEulerAngles = new Vector3(0f, -180f, 0f);
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.DrawIcon(transform.position,"P.png");
    }

    private void ReceivePlayerDead(object obj, System.EventArgs args)
    {
        // Unity's overridden null check makes a destroyed generator ignore the event.
        if (this == null)
        {
            return;
        }
        this.enabled = false;
    }
}
