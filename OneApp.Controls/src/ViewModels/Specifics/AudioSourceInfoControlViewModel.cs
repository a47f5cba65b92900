using System.Windows.Input;

using OneApp.Core.Models;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;

namespace OneApp.Controls.ViewModels.Specifics;

/// <summary>
/// Drives a control with left and right audio sources plus a separately shown active source, which
/// starts hidden.
/// </summary>
public class AudioSourceInfoControlViewModel : ControlViewModelBase
{
    public AudioSourceInfoControlViewModel()
    {
        LeftSourceViewModel = new()
        {
            IsTextFadedOut = true,
        };

        RightSourceViewModel = new()
        {
            IsTextFadedOut = true,
        };

        CurrentActiveSourceViewModel = new()
        {
            IsVisible = false,
        };
    }

    /// <summary>
    /// Button Information for the Left Button (or aworded primary SourceName/Button).
    /// </summary>
    public IconAndLabelViewModel LeftSourceViewModel { get; }

    /// <summary>
    /// Button Information for the Right Button (or aworded Secondary SourceName/Button).
    /// </summary>
    public IconAndLabelViewModel RightSourceViewModel { get; }

    /// <summary>
    /// Button information for the Active SourceName.
    /// </summary>
    public IconAndLabelViewModel CurrentActiveSourceViewModel { get; }

    /// <summary>
    /// The action bound to the command for when one of the AudioSources are tapped.
    /// </summary>
    public ICommand AudioSourceTappedCommand { get; set; }

    /// <summary>
    /// Updates the VM to use the Single SourceName setup.
    /// </summary>
    /// <param name="name">The main SourceName name.</param>
    /// <param name="icon">The optional SourceName icon.</param>
    public void SetSingleAudioSourceState(string name, ImageType? icon)
    {
        // An empty secondary name hides the right source, because setting Text also sets
        // visibility.
        Update(name, icon, null, "");
    }

    /// <summary>
    /// Updates the VM with the new Multi-audio source values.
    /// </summary>
    /// <param name="primaryName">The main SourceName name.</param>
    /// <param name="secondaryName">The Secondary SourceName name.</param>
    /// <param name="primaryIcon">The optional main SourceName icon.</param>
    /// <param name="secondaryIcon">The optional Secondary SourceName icon.</param>
    public void SetDuoAudioSourceState(string primaryName, string secondaryName, ImageType? primaryIcon = null, ImageType? secondaryIcon = null)
    {
        Update(primaryName, primaryIcon, null, secondaryName, secondaryIcon);
    }

    /// <summary>
    /// Updates the VM with the new Multi-audio source values.
    /// </summary>
    /// <param name="primaryName">The main SourceName name.</param>
    /// <param name="secondaryName">The Secondary SourceName name.</param>
    /// <param name="isPrimaryActive">Sets a value indicating whether the primary SourceName is active.</param>
    /// <param name="isSecondaryActive">Sets a value indicating whether the secondary SourceName is active.</param>
    /// <param name="primaryIcon">The optional main SourceName icon.</param>
    public void SetDuoAudioSourceWithPlayInformation(string primaryName, string secondaryName, bool isPrimaryActive = false, bool isSecondaryActive = false, FontImageEnum? primaryIcon = default)
    {
        // An inactive source is faded; icon and label fade together.
        var isPrimaryIconFaded = !isPrimaryActive;
        var isSecondaryIconFaded = !isSecondaryActive;

        // While an active source is shown, the right source is hidden by giving it a null name,
        // and it is faded.
        if (CurrentActiveSourceViewModel.IsVisible)
        {
            secondaryName = null;
            isSecondaryIconFaded = true;
        }

        // This path sets a font icon only, so the left image icon and the right icon are reset to
        // none.
        Update(primaryName, primaryAudioSourceFontIcon: primaryIcon, secondaryAudioSourceName: secondaryName, isPrimaryIconFaded: isPrimaryIconFaded, isPrimaryLabelFaded: isPrimaryIconFaded, isSecondaryIconFaded: isSecondaryIconFaded, isSecondaryLabelFaded: isSecondaryIconFaded);
    }

    /// <summary>
    /// Updates the VM to display the selected SourceName.
    /// </summary>
    /// <param name="sourceName">The name of the SourceName in focus.</param>
    /// <param name="sourceImage">The optional icon of the SourceName in focus.</param>
    /// <param name="show">A value indicating whether the selected SourceName should be shown or hidden.</param>
    public void SetCurrentActiveSource(string sourceName, ImageType? sourceImage = null, bool show = true)
    {
        CurrentActiveSourceViewModel.Text = sourceName;
        CurrentActiveSourceViewModel.Icon = sourceImage;
        // Visibility comes from show, not from the name; an empty name can still be shown.
        CurrentActiveSourceViewModel.IsVisible = show;
    }

    /// <summary>
    /// Updates the VM.
    /// </summary>
    /// <param name="primaryAudioSourceName">The main SourceName name.</param>
    /// <param name="primaryAudioSourceIcon">The optional main SourceName image icon.</param>
    /// <param name="primaryAudioSourceFontIcon">The optional main SourceName font icon.</param>
    /// <param name="secondaryAudioSourceName">The Secondary SourceName name.</param>
    /// <param name="secondaryAudioSourceIcon">The optional Secondary SourceName icon.</param>
    /// <param name="isPrimaryIconFaded">Sets a value indicating whether the primary SourceName icon is faded.</param>
    /// <param name="isPrimaryLabelFaded">Sets a value indicating whether the primary SourceName label is faded.</param>
    /// <param name="isSecondaryIconFaded">Sets a value indicating whether the secondary SourceName icon is faded.</param>
    /// <param name="isSecondaryLabelFaded">Sets a value indicating whether the secondary SourceName label is faded.</param>
    private void Update(string primaryAudioSourceName, ImageType? primaryAudioSourceIcon = default, FontImageEnum? primaryAudioSourceFontIcon = null, string secondaryAudioSourceName = "", ImageType? secondaryAudioSourceIcon = null, bool isPrimaryIconFaded = false, bool isPrimaryLabelFaded = false, bool isSecondaryIconFaded = false, bool isSecondaryLabelFaded = false)
    {
        // Every property of both sides is assigned on each call, so any value not passed goes back
        // to its default.
        LeftSourceViewModel.Text = primaryAudioSourceName;
        LeftSourceViewModel.IsTextFadedOut = isPrimaryLabelFaded;
        LeftSourceViewModel.Icon = primaryAudioSourceIcon;
        LeftSourceViewModel.FontIcon = primaryAudioSourceFontIcon;
        LeftSourceViewModel.IsIconFadedOut = isPrimaryIconFaded;

        RightSourceViewModel.Text = secondaryAudioSourceName;
        RightSourceViewModel.IsTextFadedOut = isSecondaryLabelFaded;
        RightSourceViewModel.Icon = secondaryAudioSourceIcon;
        // The right side has no font icon parameter, so its font icon is left as it was.
        RightSourceViewModel.IsIconFadedOut = isSecondaryIconFaded;
    }

    /// <summary>
    /// A null primary name hides the left source, and an empty secondary name hides the right one;
    /// the active source is not touched.
    /// </summary>
    public void ResetAll() => Update(null);
}
