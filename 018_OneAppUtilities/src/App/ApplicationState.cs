namespace OneApp.Utilities.App;

/// <summary>
/// This tells whether the app is in the background or the foreground.
/// </summary>
public enum ApplicationState
{
	IsInBackground,
	IsInForeground
}
