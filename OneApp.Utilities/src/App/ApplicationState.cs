namespace OneApp.Utilities.App;

/// <summary>
/// This tells whether the app is in the background or the foreground.
/// </summary>
public enum ApplicationState
{
	IsInBackground,
	IsInForeground,

	// The names the app sets and reads the two states by.
	Background = IsInBackground,
	InBackground = IsInBackground,
	Foreground = IsInForeground,
	InForeground = IsInForeground,
	Active = IsInForeground
}
