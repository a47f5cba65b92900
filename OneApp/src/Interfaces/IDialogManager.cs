using System.Threading.Tasks;
using OneApp.Controls.ViewModels;
using OneApp.Controls.ViewModels.Dialogs;
using OneApp.SharedPortableAudio.Connection;

namespace OneApp.Interfaces;

/// <summary>
/// Shows dialogs, alert dialogs, hero dialogs and error views.
/// </summary>
public interface IDialogManager
{
    /// <summary>
    /// Adds notification to the stack and return immediately after
    /// </summary>
    /// <param name="model">model</param>
    Task DisplayNofiticationAsDialogAsync(AppDialogViewModel model);

    /// <summary>
    /// Adds notification to the stack and doesn't return until user closes or overlay is tapped
    /// </summary>
    /// <param name="viewmodel">viewmodel</param>
    void DisplayErrorView(ErrorMessageModel viewmodel);

    /// <summary>
    /// Adds notification to the stack and return immediately after
    /// </summary>
    /// <param name="model">model</param>
    Task DisplayAlertNofiticationAsDialogAsync(AppDialogViewModel model);

    /// <summary>
    /// Hero variant of the dialog display, taking a HeroDialogViewModel in place of an
    /// AppDialogViewModel.
    /// </summary>
    Task DisplayHeroNofiticationAsDialogAsync(HeroDialogViewModel model);

    Task DismissAsync();

    /// <summary>
    /// Shows the cannot-reach-your-product error view when the connection attempt did not connect;
    /// does nothing when it did.
    /// </summary>
    void TryDisplayConnectionErrorView(PortableConnectionResult connectionResult);
}
