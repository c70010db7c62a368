using UnityEngine;
using System.Collections;

/// <summary>
/// The player's stats, on the "Player"-tagged object. Attack, MaxLife and Defend come from the
/// player row of Player.xml once the tables are loaded; every change of life is reported to
/// GameManager as a rate, which drives the HP bar and raises PlayerDead at 0.
/// </summary>
public class XCPlayerController : MonoBehaviour
{
    public enum AttackStyle
    {
        NormalShot,
        Grapeshot,
        BoomShot
    }

    public int Attack;
    public int MaxLife = 100;
    public int Defend;

    private int m_Life;

    void Awake()
    {
        m_Life = MaxLife;
    }

    void Start()
    {
        StartCoroutine(InitialDataByXml());
    }

    /// <summary>
    /// Uses the rule enemies take damage by, with the player's defence: e.g. attack 30, defence 10
    /// and damage 20 give 900/40 = 22, plus 20, so 42. A dead player takes no more damage.
    /// </summary>
    public void ApplyDamage(int damage, int attack)
    {
        if (m_Life <= 0)
        {
            return;
        }
        m_Life -= CaculateDamage(damage, attack);
        if (m_Life < 0)
        {
            m_Life = 0;
        }
        GameManager.instance.SetHpRate((float)m_Life / MaxLife);
    }

    public void AddHealth(int health)
    {
        m_Life += health;
        if (m_Life > MaxLife)
        {
            m_Life = MaxLife;
        }
        GameManager.instance.SetHpRate((float)m_Life / MaxLife);
    }

    private int CaculateDamage(int damage, int attack)
    {
        return (attack * attack) / (attack + Defend) + damage;
    }

    private IEnumerator InitialDataByXml()
    {
        while (!GameManager.instance.isLoadDataOK)
        {
            yield return null;
        }
        Attack = int.Parse(LoadXmlInitialManager.instance.att);
        MaxLife = int.Parse(LoadXmlInitialManager.instance.life);
        Defend = int.Parse(LoadXmlInitialManager.instance.def);
        m_Life = MaxLife;
    }
}
