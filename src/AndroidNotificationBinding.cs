/*
 * Queues notifications in a static list and hands them in one batch to a Java notifications
 * manager. AddNotification only appends, and CommitNotifications serializes the whole queue to
 * JSON, sends it with the current activity, then starts a fresh queue.
 */
using System;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

public class AndroidNotificationBinding {
		static List<AndroidNotification> androidNotifications = new List<AndroidNotification>();

		/// <summary>
		/// Calls the Java side only; the pending queue here is left untouched.
		/// </summary>
		public static void PurgeNotifications(){
			using(AndroidJavaObject javaObj = new AndroidJavaObject("com.yerdy.services.notifications.YRDNotificationsManager")){
				javaObj.Call("purgeNotifications");
			}
		}
		public static void AddNotification(AndroidNotification notify){
				androidNotifications.Add(notify);
		}
		public static void CommitNotifications(){
			Debug.Log ("AndroidNotificationBinding - CommitNotifications - notifications found: " + androidNotifications.Count);

			string jsonString = Json.Serialize(androidNotifications);

			AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");


			using(AndroidJavaObject javaObj = new AndroidJavaObject("com.yerdy.services.notifications.YRDNotificationsManager")){
					javaObj.Call("setNotifications", jsonString, currentActivity);
			}
			androidNotifications = new List<AndroidNotification>();
		}
}
