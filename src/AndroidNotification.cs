/*
 * Wraps a string-keyed dictionary with typed properties, so a notification serializes as a plain
 * JSON object. Getters throw if the key was never set, and unboxing needs the exact stored type,
 * such as long for notifyTime.
 */
using UnityEngine;
using System.Collections.Generic;

	public class AndroidNotification : Dictionary<string,object> {
		public int notificationId {
			get { return (int)this["notificationId"]; } 
			set { this["notificationId"] = value; }
		}
		public string title {
			get { return (string)this["title"]; } 
			set { this["title"] = value; }
		}
		public string tickerText {
			get { return (string)this["tickerText"]; } 
			set { this["tickerText"] = value; }
		}
		public long notifyTime {
			get { return (long)this["notifyTime"]; } 
			set { this["notifyTime"] = value; }
		}
		public string alertBody {
			get { return (string)this["alertBody"]; } 
			set { this["alertBody"] = value; }
		}
	}
