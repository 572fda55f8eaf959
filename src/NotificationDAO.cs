/*
 * Applies the notifications config to local notification elements.
 */
using UnityEngine;
using System;

[System.Serializable]
public class NotificationDAO: GenericDAO
{
	[SerializeField]
	private NotificationsBO[] dataBO;
	[SerializeField]
	private NotificationsCoolDownBO[] dataCoolDownBO;

	public NotificationDAO(EconomyBO economyData): base(economyData)
	{
		dataBO = economyData.notifications;
	}

	/// <summary>
	/// When a matching row exists, the element is enabled only if active equals 1, and its priority
	/// is left unchanged. With no row, the element is disabled and given priority 100.
	/// </summary>
	public void Initialice(LocalNotificationElement notificationElement)
	{
		NotificationsBO dataBo = Array.Find(dataBO, x => x.id == notificationElement.id);
		if(dataBo != null)
		{
			notificationElement.enable = dataBo.active == 1 ? true : false;
		}
		else
		{
			notificationElement.priority = 100;
			notificationElement.enable = false;
		}
	}

	/// <summary>
	/// Returns a fixed value that does not come from the economy data.
	/// </summary>
	public float GetCoolDown()
	{
		return 10800f;
	}
}
