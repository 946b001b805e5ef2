using System;
using UnityEngine;

public class LocalNotificationManagerNew : MonoBehaviour
{
	public const string NOTIFICATION_KEY = "LocalNotify";
    public static LocalNotificationManagerNew instance;

    private INotificationBridge nativeBridge;

    void Awake()
    {
        instance = this;

        // Default notifications to on
        if (!PlayerPrefs.HasKey(GameConstants.PREF_NOTIFICATIONS))
        {
            PlayerPrefs.SetInt(GameConstants.PREF_NOTIFICATIONS, 1);
        }

        // The Android bridge is always used here, including in the editor.
        nativeBridge = new AndroidNotificationBridge();
    }

    void Start()
    {
		
    }

    /// <summary>
    /// When the user pauses the game (e.g. switches to another app), reschedule the notifications,
    /// unless the pause comes from watching a video.
    /// </summary>
    /// <param name='paused'>
    /// Paused.
    /// </param>
    void OnApplicationPause(bool paused)
    {
        // Pauses caused by watching a video leave the queue untouched.
        if (paused && !BabySealControls.instance.watchingVideo)
        {
            
            RescheduleNotifications();
        }
    }

    /// <summary>
    /// When the player closes down the game, make sure to reschedule all notifications.
    /// </summary>
    void OnApplicationQuit()
    {
        RescheduleNotifications();
    }

    /// <summary>
    /// Resets all notifications and schedules them anew. Call this method whenever something major happens
    /// in the game, or when the player resumes after a break.
    /// </summary>
    public void RescheduleNotifications()
    {
        if (nativeBridge == null)
            return;

        // Reset all queued notifications
        nativeBridge.CancelAllNotifications();

        // Check if the user has opted out
        bool localNotificationsEnabled = this.IsLocalNotificationsEnabled();

        // If fetching of time is failed, we will skip the rescheduling and wait until the next app start.
        if (localNotificationsEnabled && FetchTime.GetInstance().GetNtpTime() != DateTime.MinValue)
        {
			// Subscribers to ScheduleNotificationEvent add their own notifications here, before
			// the built-in ones.
			ScheduleNotificationEvent();
			
            ScheduleRewardNotification();
			ScheduleReminderNotification();
            ScheduleLongReminderNotification();
        }

        // Flush all scheduled notifications to the native OS
        nativeBridge.FlushNotifications();
    }

    /// <summary>
    /// Times are Unix seconds; the Android bridge turns them into milliseconds.
    /// </summary>
    public void ScheduleSomeNotification(float triggerAtUnixTime, string title, string msg, int badges)
    {
        nativeBridge.AddNotification(triggerAtUnixTime, title, msg, badges);
    }

    /// <summary>
    /// Schedules the reward notification. When the reward is ready, notify the user.
    /// </summary>
    private void ScheduleRewardNotification()
    {
        Gift gift = Gift.Load();
        if (gift == null) return;

        DateTime now = DateTime.Now;
        // The gift's time is compared with the local clock, and the difference is added to the
        // current Unix time. Example: ready in 3600 s gives now + 3600.
        TimeSpan span = gift.time - now;
        float unixTime = UtilScript.CurrentUnixTime() + (float) span.TotalSeconds;
        // Gifts due within 5 seconds or already past get no notification. A challenge gift is only
        // announced while its challenge is incomplete.
        if (span.TotalSeconds > 5 && !gift.IsNoChallenge() && !gift.ChallengeComplete()) {
            Debug.Log("Scheduled notification for type " + gift.challenge.description + "  and span " + span.TotalSeconds);
            nativeBridge.AddNotification(unixTime, GameConstants.challengeReadyTitle, GameConstants.challengeReadyMessage, 0);
        } else if (span.TotalSeconds > 5 && gift.IsNoChallenge()) {
            Debug.Log("Scheduled notification for type " + gift.challenge.description + "  and span " + span.TotalSeconds);
            nativeBridge.AddNotification(unixTime, GameConstants.rewardReadyTitle, GameConstants.rewardReadyMessage, 0); 
        }
    }

    private void ScheduleLongReminderNotification()
    {
        // 60*60*24*7 = 604800 seconds, one week from now.
        float unixTime = UtilScript.CurrentUnixTime() + (60*60*24*7);
        nativeBridge.AddNotification(unixTime, GameConstants.sevenDayReminderTitle, GameConstants.sevenDayReminderMessage, -1);
    }
	
	private void ScheduleReminderNotification()
    {
        // 60*60*24 = 86400 seconds, one day from now.
        float unixTime = UtilScript.CurrentUnixTime() + 60*60*24;
        nativeBridge.AddNotification(unixTime, GameConstants.dayReminderTitle, GameConstants.dayReminderMessage, -1);
    }

    private void ScheduleTestNotifcation()
    {
        Debug.Log ("ScheduleTestNotifcation - Test notification being added.");
        float unixTime = UtilScript.CurrentUnixTime() + (20);
        string message = "This is a test notification. It only shows in Test Mode.";
        nativeBridge.AddNotification(unixTime, "test message", message, -1);
    }


	public delegate void ScheduleLocalNotificationDelegate();
	/// <summary>
	/// Starts as an empty delegate so calling it with no subscribers does not throw.
	/// </summary>
	public static ScheduleLocalNotificationDelegate ScheduleNotificationEvent = delegate() {};


    /// <summary>
    /// Determines whether localized notifications are enabled for this user.
    /// </summary>
    public bool IsLocalNotificationsEnabled()
    {
        // A missing key reads as 0 (off), but Awake writes 1 first.
        return PlayerPrefs.GetInt(GameConstants.PREF_NOTIFICATIONS) == 1;
    }

    /// <summary>
    /// Sets whether local notifications are enabled for this user.
    /// </summary>
    public void SetLocalNotificationsEnabled(bool value)
    {
        PlayerPrefs.SetInt(GameConstants.PREF_NOTIFICATIONS, value ? 1 : 0);

        // Applies the change at once: turning off cancels everything queued.
        RescheduleNotifications();
    }

    /// <summary>
    /// Interface for creating cross-platform bridges.
    /// </summary>
    private interface INotificationBridge
    {
        void CancelAllNotifications();
        void AddNotification(float fireDate, string title, string message, int badge);
        void FlushNotifications();
    }

    /// <summary>
    /// Stubs for the local notification system when used in the editor.
    /// </summary>
    private class EditorNotificationBridge : INotificationBridge
    {
        const bool DEBUG = false;
      
        public void CancelAllNotifications()
        {
            if (DEBUG)
                Debug.Log("EditorNotificationBridge.CancelAllNotifications");
        }

        public void AddNotification(float fireDate, string title, string message, int badge)
        {
        }

        public void FlushNotifications()
        {
            if (DEBUG)
                Debug.Log("EditorNotificationBridge.FlushNotifications");
        }

     
    }

    /// <summary>
    /// Forwards notification calls to Android.
    /// </summary>
    private class AndroidNotificationBridge : INotificationBridge
    {

        private int currentNotificationId = 0;

        public void CancelAllNotifications()
        {
            AndroidNotificationBinding.PurgeNotifications();
            // Ids restart at 1 after each purge, so each batch numbers its notifications 1, 2, 3
            // in order of adding.
            currentNotificationId = 0;
        }

        public void AddNotification(float fireDate, string title, string message, int badge)
        {
            AndroidNotification newNotification = new AndroidNotification();
            
            newNotification.notificationId = ++currentNotificationId;
            newNotification.title = title;
            newNotification.tickerText = message;
            newNotification.alertBody = message;
            // Seconds to milliseconds. A float only holds about seven significant digits, so
            // current Unix times lose precision at the scale of minutes.
            newNotification.notifyTime = (long)(fireDate * 1000);
            
            AndroidNotificationBinding.AddNotification(newNotification);
        }

        public void FlushNotifications()
        {
            AndroidNotificationBinding.CommitNotifications();
        }
    }

}
