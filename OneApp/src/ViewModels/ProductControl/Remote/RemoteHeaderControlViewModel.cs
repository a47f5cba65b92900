/*
 * Builds the remote page header from three child view models: a source selector, and two up/down
 * controls that reuse commands owned by the play controls view model. One of these controls is for
 * channel and one is for volume. All wiring happens once, in the constructor, and each control
 * receives the product that is selected at that moment.
 */
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.FontImage;
using OneApp.Interfaces;
using OneApp.ViewModels.ProductControl.Headers;

namespace OneApp.ViewModels.ProductControl.Remote;

public class RemoteHeaderControlViewModel : ControlViewModelBase
{
    public RemoteHeaderControlViewModel(RemotePlayControlsViewModel remotePlayControlsViewModel,
        IAppManagers appManagers,
        ISheetManager sheetManager,
        IFeatureFlagManager featureFlagManager)
    {
        RemoteSourcesControlViewModel = new RemoteSourcesControlViewModel(appManagers, sheetManager, featureFlagManager);
        // The channel control gets only its up and down commands and a plus image; no stop,
        // general or second-state values are set.
        RemoteChannelControlViewModel = new RemoteUpDownControlViewModel(appManagers.ProductManager.SelectedProduct, remotePlayControlsViewModel.ChannelUpCommand, remotePlayControlsViewModel.ChannelDownCommand)
        {
            ImageTypeFirstState = FontImageEnum.plus,
        };
        // Volume uses start/stop command pairs so holding a button keeps changing the level.
        // Tapping the control runs toggle mute, and IconState is the inverse of the muted flag as
        // read at construction.
        RemoteVolumeControlViewModel = new RemoteUpDownControlViewModel(appManagers.ProductManager.SelectedProduct, remotePlayControlsViewModel.StartVolumeUpCommand, remotePlayControlsViewModel.StartVolumeDownCommand)
        {
            IconState = !remotePlayControlsViewModel.SpeakerVolumeMuted,
            GeneralCommand = remotePlayControlsViewModel.ToggleMuteCommand,
            StopDownCommand = remotePlayControlsViewModel.StopVolumeDownCommand,
            StopUpCommand = remotePlayControlsViewModel.StopVolumeUpCommand,
            ImageTypeFirstState = FontImageEnum.speaker,
            ImageTypeSecondState = FontImageEnum.mute
        };
    }

    public RemoteSourcesControlViewModel RemoteSourcesControlViewModel { get; }

    public RemoteUpDownControlViewModel RemoteChannelControlViewModel { get; }
    public RemoteUpDownControlViewModel RemoteVolumeControlViewModel { get; }
}
