/*
 * Event argument types that carry an enemy controller, an airship controller or a weapon index as
 * the payload of an EventHandler notification.
 */
using System;
using UnityEngine;

public class EnemyDeadArgs : System.EventArgs
{
	public XCBaseEnemyController m_enemy;
	
	public EnemyDeadArgs(XCBaseEnemyController enemy)
	{
		m_enemy = enemy;
	}
}

public class ShipDeadArgs : System.EventArgs
{
	public XCAirShipController m_ship;
	
	public ShipDeadArgs(XCAirShipController ship)
	{
		m_ship = ship;
	}
}

public class WeaponIndexArgs : System.EventArgs
{
	public int m_index;
	
	public WeaponIndexArgs(int index)
	{
		m_index = index;
	}
}
