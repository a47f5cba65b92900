/*
 * Base for dialog view models, each of which must handle being dismissed.
 */
using OneApp.Core.Models;

namespace OneApp.Controls.ViewModels.Dialogs;

public abstract class DialogBaseViewModel : ControlViewModelBase
{
    public abstract void NotifyDialogHasBeenDismissed();
}
