namespace OneApp.Utilities.App;

/// <summary>
/// Holds whether the app is in the foreground or the background for the whole app. The app's
/// lifecycle (App) sets it through its handler; everyone else reads ApplicationState and listens
/// to ApplicationStateChanged, which is raised only when the state changes.
/// </summary>
public class ApplicationStateHandler
{
	private static readonly object _lock = new();
	private static ApplicationState _applicationState = ApplicationState.IsInForeground;

	public static event EventHandler? ApplicationStateChanged;

	public static ApplicationState ApplicationState
	{
		get
		{
			lock (_lock)
			{
				return _applicationState;
			}
		}
	}

	public void SetApplicationState(ApplicationState applicationState)
	{
		lock (_lock)
		{
			if (_applicationState == applicationState)
			{
				return;
			}

			_applicationState = applicationState;
		}

		ApplicationStateChanged?.Invoke(this, EventArgs.Empty);
	}

	/// <summary>
	/// Completes once the app is in the given state; at once when it already is.
	/// </summary>
	public static Task WaitForApplicationStateToChangeAsync(ApplicationState applicationState)
	{
		var completion = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);

		void OnChanged(object? sender, EventArgs e)
		{
			if (ApplicationState == applicationState)
			{
				ApplicationStateChanged -= OnChanged;
				completion.TrySetResult();
			}
		}

		ApplicationStateChanged += OnChanged;
		OnChanged(null, EventArgs.Empty);
		return completion.Task;
	}
}
