/*
 * Holds one notification ready for scheduling: its fire time, an ID packing config ID with day
 * offset, and the localized title and text.
 */
using System;

public struct LocalNotificationData
{
	public DateTime notificationTime;
	public int generalNotificationID;
	public string title;
	public string text;

	public LocalNotificationData(DateTime notificationTime, int generalNotificationID, string title, string text)
	{
		this.notificationTime = notificationTime;
		this.generalNotificationID = generalNotificationID;
		this.title = title;
		this.text = text;
	}
}
