namespace OneApp.Controls.Views.Snackbars;

/// <summary>
/// Base of the snackbar cards the snackbar manager shows in its overlay.
/// </summary>
public abstract class SnackbarBaseView : Border
{
}
