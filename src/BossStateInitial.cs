/*
 * Copies the boss's life, attack, defense and armor from the loaded monster table on Awake. It
 * keeps the starting life and armor so callers can read what fraction of each remains.
 */
using UnityEngine;

public class BossStateInitial : MonoBehaviour
{
    public float life;//这里是用于Boss的血量
    private float m_oriLife;
    public int att;
    public int def;
    public float arm;
    public float m_oriArm;
	public Transform BossHpPosition;

	void Awake()
	{
        if(LoadXmlInitialManager.instance.boss != "0")
        {
            // The boss id from the stage data is used as the key into the monster table.
            LoadXmlInitialManager.MonsterData md = LoadXmlInitialManager.instance.allMonsterData[LoadXmlInitialManager.instance.boss];
            life = md.life;
            att = md.att;
            def = md.def;
            arm = md.arm;
            m_oriLife = life;
            m_oriArm = arm;
        }
	}

	public float GetHPRate()
	{
		// Remaining life as a fraction of the starting life, so 300 left of 1200 gives 0.25.
		return life/m_oriLife;
	}

    public float GetArmRate()
    {
        return arm / m_oriArm;
    }
}
