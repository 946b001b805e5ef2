/*
 * Holds the store platform as a static field and wraps a Java binding that supplies app ID,
 * version, language and country. The static constructor runs before first use of any member. It
 * defaults the platform to GOOGLE and creates the binding on the current thread after attaching
 * that thread to JNI. getPlatform maps the enum to a display name.
 */
using System;
using UnityEngine;

namespace TelmeTra {
	public static class TelmeTraPlatform
	{
		private static AndroidJavaObject androidBinding;
		
		static TelmeTraPlatform()
		{   
			currentPlatform = Platform.GOOGLE;

            // Attaches the calling thread to the JVM so the Java object below can be constructed
            // from it.
            AndroidJNI.AttachCurrentThread();
            androidBinding = new AndroidJavaObject("com.brinerex.FLU.FLUBinding");
		}

		public static Platform currentPlatform;

		public static string getPlatform() {
			// NONE appears only if a caller assigns it, since the static constructor sets GOOGLE;
			// it then logs and falls through to "Google".
			if (currentPlatform == Platform.NONE) {
				Debug.LogError ("!!!!!!!!! ----- CURRENT PLATFORM HAS NOT BEEN SET ON TELMETRA, DEFAULTING TO GOOGLE ------- !!!!!!!!!!");
				Debug.LogError ("!!!!!!!!! ----- CURRENT PLATFORM HAS NOT BEEN SET ON TELMETRA, DEFAULTING TO GOOGL ------- !!!!!!!!!!");
				Debug.LogError ("!!!!!!!!! ----- CURRENT PLATFORM HAS NOT BEEN SET ON TELMETRA, DEFAULTING TO GOOGL ------- !!!!!!!!!!");
				Debug.LogError ("!!!!!!!!! ----- CURRENT PLATFORM HAS NOT BEEN SET ON TELMETRA, DEFAULTING TO GOOGL ------- !!!!!!!!!!");
				Debug.LogError ("!!!!!!!!! ----- CURRENT PLATFORM HAS NOT BEEN SET ON TELMETRA, DEFAULTING TO GOOGL ------- !!!!!!!!!!");
				Debug.LogError ("!!!!!!!!! ----- CURRENT PLATFORM HAS NOT BEEN SET ON TELMETRA, DEFAULTING TO GOOGL ------- !!!!!!!!!!");
				Debug.LogError ("!!!!!!!!! ----- CURRENT PLATFORM HAS NOT BEEN SET ON TELMETRA, DEFAULTING TO GOOGL ------- !!!!!!!!!!");
			}
			switch (currentPlatform) {
				case Platform.AMAZON:	return "Amazon";
				case Platform.GOOGLE:	return "Google";
				case Platform.IOS:		return "iOS";
			}
			return "Google";
		}
		
		public static string getAppID()
		{
			return androidBinding.Call<String>("getAppID");
		}
		
		public static string getAppVersion()
		{
			return androidBinding.Call<String>("getAppVersion");
		}
		
		public static string getLanguage()
		{
			return androidBinding.Call<String>("getLanguage");
		}
		
		public static string getCountry()
		{
			return androidBinding.Call<String>("getCountry");
		}
	}
}
