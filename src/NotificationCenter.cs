/*
 * Registry that maps event names to multicast EventHandler delegates. Listeners add and remove
 * handlers by name, and NotifyEvent calls every handler registered under a name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class NotificationCenter
{
    //单例模式
	private static NotificationCenter m_instance;
	
	private Dictionary<string,EventHandler> m_eventDic;
	
	/// <summary>
	/// The constructor is public, so a separately created instance has its own table, apart from
	/// Instance.
	/// </summary>
	public NotificationCenter()
	{
		m_eventDic=new Dictionary<string, EventHandler>();
	}

    public static NotificationCenter Instance {
        get
        {
            if (m_instance == null)
            {
                m_instance = new NotificationCenter();
            }
            return m_instance;
        }
    }
	
	public void AddEventHandler(string name,EventHandler handler)
	{
		//添加某个事件的回调
		if (m_eventDic.ContainsKey(name))
		{
			// The handler is combined onto the existing delegate, so adding the same handler twice
			// makes it run twice.
			m_eventDic[name]+=handler;
		}
		else
		{
			m_eventDic.Add(name,handler);
		}
	}
	
	public void RemoveEventHandler(string name,EventHandler handler)
	{
		//停止对某个事件的侦听
		if (m_eventDic.ContainsKey(name))
		{
			m_eventDic[name]-=handler;
			// Removing the last handler leaves null, so the key is dropped and NotifyEvent never
			// finds a null entry.
			if (m_eventDic[name]==null)
			{
				m_eventDic.Remove(name);
			}
		}
	}
	
	public void NotifyEvent(string name,EventArgs args=null)
	{
		//触发事件
		if (m_eventDic.ContainsKey(name))
		{
			// Nothing is sent outside play mode; the sender is the target of the last handler
			// added, or null if that handler is static.
			if(Application.isPlaying)
                m_eventDic[name](m_eventDic[name].Target,args);
		}
	}
}
