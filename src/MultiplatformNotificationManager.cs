/*
 * Schedules a local notification. The arguments are copied into static fields that
 * PrepareNotification reads to build a non-sticky notification with vibration and white light
 * settings, so the two calls must run in this order.
 */
using UnityEngine;
using System;

public class MultiplatformNotificationManager {

	private static int _id;
	private static string _title;
	private static string _desc;

	public static void Notification (int id, string title, string desc, System.DateTime time){
		_title = title;
		_desc = desc;
		_id = id;
		Notification notification = PrepareNotification();
		NotificationManager.ShowNotification (id, notification, time, -1);
	}

	private static  Notification PrepareNotification () {
		var notification = new Notification(_title, _desc);
		notification.SetVibrate(new long[] { 1000, 1000});
		notification.SetLights(new Color32(255, 255, 255, 255), 100, 5000);
		notification.SetSticky(false);
		return notification;
	}
}
