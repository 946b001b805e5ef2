/*
 * Plays handheld full-screen videos and marks a preference key, so TryIntroVideo plays the intro
 * only while that key is absent.
 */
using UnityEngine;

public class Videos : MonoBehaviour {

	public static Videos Instance;

	void Awake()
	{
		// The last instance to run Awake becomes the shared Instance.
		Instance = this;
	}

	void Start()
	{
	}

	public void TryIntroVideo()
	{
		if (!IntroVideoHasPlayed()) {
			PlayVideo(GameConstants.introVideoName);
		}
	}

	public bool IntroVideoHasPlayed()
	{
		if(PlayerPrefs.HasKey(GameConstants.PREF_INTROVIDEO)){
			return true;
		}

		return false;
	}

	public void PlayVideo(string videoName)         
	{
		string fileName = videoName + ".mp4";

		Debug.Log("Play video: " + fileName);

		// Every video played sets the intro flag, not only the intro.
		PlayerPrefs.SetInt(GameConstants.PREF_INTROVIDEO, 1);
	
		Handheld.PlayFullScreenMovie(fileName, Color.black, FullScreenMovieControlMode.Hidden);
	}

}
