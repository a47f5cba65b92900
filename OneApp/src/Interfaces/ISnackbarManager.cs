using System.Threading.Tasks;
using OneApp.Controls.ViewModels.Snackbars;

namespace OneApp.Interfaces;

/// <summary>
/// Shows snackbars and dismisses the one currently on screen.
/// </summary>
public interface ISnackbarManager
{
    /// <summary>
    /// Adds snackbar to the stack.
    /// </summary>
    /// <param name="model">model</param>
    Task DisplaySnackbarAsync(SnackbarBaseViewModel model);

    /// <summary>
    /// Affects only the snackbar now on screen.
    /// </summary>
    void DismissCurrentlyShownSnackbar();
}
