using OneApp.Core.Models;

namespace OneApp.Controls.ViewModels.Snackbars;

/// <summary>
/// Duration is a plain property, so changing it after the view has read it has no effect through
/// binding.
/// </summary>
public class SnackbarBaseViewModel: ControlViewModelBase
{
    /// <summary>
    /// The duration of the Snackbar in Seconds.
    /// </summary>
    public int DurationInSeconds { get; set; }
}
