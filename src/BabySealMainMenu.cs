/*
 * Handles the main menu buttons. Play starts a run: it switches panels, resets the seal and the
 * HUD, and tells the controls to start their delayed welcome. The other buttons open settings,
 * stats, the store, sharing, achievements and a rewarded video, and most of them are ignored
 * during a panel transition. While the menu is active, the back button asks to quit.
 */
using UnityEngine;

public class BabySealMainMenu : MonoBehaviour
{
    public static BabySealMainMenu instance;

    public UILabel versionLabel;

    public TweenScale storeButtonTweenScale;

    void Awake()
    {
        instance = this;
    }

    void Start ()
    {
        // Makes sure time runs at full speed when the menu first starts.
        Time.timeScale = 1;

        versionLabel.text = "v " + TelmeTra.TelmeTraPlatform.getAppVersion();

        BackButtonManager.Instance.OnBackButtonPressed(QuitGame);
    }

    void OnEnable()
    {
        // Registered again on every show because other screens replace the back handler; the check
        // covers a manager that does not exist yet.
        if (BackButtonManager.Instance)
        {
            BackButtonManager.Instance.OnBackButtonPressed(QuitGame);
        }
    }

    public void PlayClicked()
    {
        if ( PanelManager.instance.inTransition )
        {
            Debug.Log( "Tried to play while in transition" );
            return;
        }

        // Runs in order: panels switch, the seal and the HUD reset, then the controls schedule the
        // welcome one second later.
        PanelManager.instance.ShowPanel(PanelType.GameControls, true);
        PanelManager.instance.ShowPanel(PanelType.HUD);

        BabySeal.instance.Reset();
        BabySealHud.instance.Init();

        BabySealHud.instance.PlayClickSound();
        BabySealControls.instance.ShowFromMenu();
        SoundManager.instance.PlayGameMusic();

        CameraFollow.instance.SetCameraMode(false);
    }

    public void ShowSettings()
    {
        if ( PanelManager.instance.inTransition )
        {
            Debug.Log( "Tried to play while in transition" );
            return;
        }

        PanelManager.instance.ShowPanel(PanelType.Settings, true);
    }

    public void ShowStats()
    {
        if ( PanelManager.instance.inTransition )
        {
            Debug.Log( "Tried to play while in transition" );
            return;
        }

        PanelManager.instance.ShowPanel(PanelType.Stats,true);
    }

    public void ShowStore()
    {
        if ( PanelManager.instance.inTransition )
        {
            Debug.Log( "Tried to play while in transition" );
            return;
        }

        StoreHUD.instance.OpenStore(false);
        CameraFollow.instance.SetCameraMode(false);
    }

    public void ShowShareOptions()
    {
        string message = "Trumped";

        string url = "http://game.example/share";

        var intentClass = new AndroidJavaClass("android.content.Intent");
        var intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), message);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), url);

        var unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        var jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
        currentActivity.Call("startActivity", jChooser);
    }

    public void ShowGPAchievements()
    {
        GooglePlayIntegration.Instance.PressedUIButton();
    }

    public void WatchAdButton()
    {
        // Unlike the in-game button, this one shows no loading alert and does not block.
        if (!TelmeTraManager.Instance.IsVideoAvailable())
        {
            Debug.LogError("Rewarded Video not ready");
            return;
        }

        Dialog.instance.ShowConfirmation(GameConstants.DIALOG_AskVideo, delegate ()
        {
			TelmeTraManager.Instance.ShowVideo();
        });
    }

    public void Cheat()
    {
    }

    public void QuitGame()
    {
        // Quitting always goes through a yes/no confirmation first.
        Dialog.instance.ShowConfirmation("Are you sure you wish to quit?", CloseGame);
    }

    void CloseGame()
    {
        Application.Quit();
    }
}
