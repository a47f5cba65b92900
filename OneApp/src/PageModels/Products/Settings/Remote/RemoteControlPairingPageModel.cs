/*
 * Shows a remote being paired during setup, then a success state. The remote's name from the
 * shared setup parameters chooses the image. The page switches to the success text eight seconds
 * after loading, and Done advances the setup flow.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Enums;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Helpers;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;
using OneApp.Utilities.Threading;

namespace OneApp.PageModels.Products.Settings.Remote;

public class RemoteControlPairingPageModel : ImageContentArchetypeViewModel
{
    private string? _remoteName;
    private bool _pairSuccessful;
    private string? _progressText;

    public RemoteControlPairingPageModel()
    {
        DoneCommand = new RelayCommand(Done);
    }

    public RelayCommand DoneCommand { get; }

    public bool PairSuccessful
    {
        get => _pairSuccessful;
        private set => Set(ref _pairSuccessful, value);
    }

    public string ProgressText
    {
        get => _progressText!;
        private set => Set(ref _progressText, value);
    }

    public string DoneText => FeatureResources.GeneralDone;

    public void Done()
    {
        SetupConductor.NextComponentAsync();
    }

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // Falls back to an empty name when the conductor, parameters or pairing item is missing,
        // so the image helper always receives a string.
        _remoteName = SetupConductor?.Parameters?.RemoteControlPairingItem?.Name ?? string.Empty;

        return base.OnViewInitializedAsync(parameters);
    }

    protected override async Task OnDerivedLoadAsync()
    {
        BackButtonType = BackButtonTypesEnum.Done;
        ProgressText = FeatureResources.RemoteControlsAddPairingBody;
        AssetName = BelsabexHelper.GetRemoteImage(_remoteName);
        // The switch to the success state depends only on this fixed 8000 ms wait after the
        // progress text and image are set.
        await Task.Delay(8000);

        PairSuccessful = true;
        ProgressText = FeatureResources.RemoteControlsAddSuccessBody;
    }
}
