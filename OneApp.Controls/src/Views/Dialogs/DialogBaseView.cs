namespace OneApp.Controls.Views.Dialogs;

/// <summary>
/// Base of the dialog cards the dialog manager shows; it is told when its dialog has been dismissed.
/// </summary>
public abstract class DialogBaseView : Border
{
    public virtual Task OnDismissedAsync() => Task.CompletedTask;
}
