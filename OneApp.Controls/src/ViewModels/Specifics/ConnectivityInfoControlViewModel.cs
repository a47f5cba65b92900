using System.Windows.Input;

using OneApp.Core.Models;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;

namespace OneApp.Controls.ViewModels.Specifics;

/// <summary>
/// Shows a name and icon for the offline state; the icon starts faded.
/// </summary>
public class ConnectivityInfoControlViewModel : ControlViewModelBase
{
    public ConnectivityInfoControlViewModel()
    {
        IconAndLabelViewModel = new()
        {
            IsIconFadedOut = true,
        };
    }

    /// <summary>
    /// The command for when top tray is tapped.
    /// </summary>
    public ICommand TappedCommand { get; set; }

    /// <summary>
    /// Icon and label for the offline state.
    /// </summary>
    public IconAndLabelViewModel IconAndLabelViewModel { get; }

    /// <summary>
    /// Sets the state of the VM to show that is it offline.
    /// </summary>
    /// <param name="name">The name to show.</param>
    /// <param name="icon">The optional image icon to show.</param>
    /// <param name="fontIcon">The optional font icon to show.</param>
    public void SetDisconnectedState(string name, ImageType? icon = null, FontImageEnum? fontIcon = default)
    {
        // An empty or null name hides the label, because setting Text also sets visibility.
        IconAndLabelViewModel.Text = name;
        IconAndLabelViewModel.Icon = icon;
        IconAndLabelViewModel.FontIcon = fontIcon;
    }
}
