/// <summary>
/// Lists the UI panel kinds, each tagged with a Description text except GameControls, followed by
/// the sound categories and dialog kinds.
/// </summary>
public enum PanelType
{
	[System.ComponentModel.Description("Main Menu")]
	Main = 0,
	[System.ComponentModel.Description("Settings")]	
	Settings,
	[System.ComponentModel.Description("Store")]	
	Store,
	[System.ComponentModel.Description("Pause")]	
	Pause,
	[System.ComponentModel.Description("GameOver")]	
	GameOver,
	GameControls,
	[System.ComponentModel.Description("Game")]	
	HUD,
	[System.ComponentModel.Description("None")]	
	None,
	[System.ComponentModel.Description("Dialog")]	
	Dialog,
	[System.ComponentModel.Description("Stats")]	
	Stats,
}

public enum SoundType
{
	UI,
	MUSIC
}

public enum DialogType
{
	Message,
	Tutorial,
	Invalid,
}
