/*
 * Keeps a page's audio-source control in step with the current product. When an online product
 * loads, it reads the product's audio sources in the background and subscribes to playback,
 * Bluetooth-manager and sample-rate events; unloading detaches the same handlers. Each update
 * stores the latest sources in a shared field. It then shows either the product's connected
 * Bluetooth devices or a primary/secondary source display, with the primary source first passed
 * through the sanitizer for portable products. Tapping the control opens a Bluetooth device sheet
 * when the sheet handler reports one to show.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Syrotec;
using OneApp.Syrotec.Api.BluetoothManagement;
using OneApp.Syrotec.Interfaces;
using OneApp.Controls.ViewModels.Specifics;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.PortableAudioCapabilities;
using OneApp.Core.Models.Product.SpatialAudio;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.SharedPlatforms;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Utilities;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Lazy;
using OneApp.Utilities.Threading;

namespace OneApp.Controllers.AudioSource;

public class AppPageAndProductControlAudioSourceController : PageAndProductRalvinexControlBase
{
    private readonly SyrotecBluetoothDeviceManagementSheetHandler _bluetoothDeviceManagementSheetHandler;
    private readonly AppAudioSourceSanitizer _audioSourceSanitizer;

    /// <summary>
    /// Last sources received from the initial read or from an event. It is null before the first
    /// read, after PreNewProduct, and after unloading a disconnected product. IsInCall, the
    /// Bluetooth check, the sample-rate handler and the sheet all read it.
    /// </summary>
    private AppAudioSources? _latestsAudioSource;

    public AppPageAndProductControlAudioSourceController(
        Lazy<ISheetManager> sheetManager,
        ITinyMessengerHub tinyMessengerHub)
    {
        _bluetoothDeviceManagementSheetHandler = new SyrotecBluetoothDeviceManagementSheetHandler(sheetManager, tinyMessengerHub);
        _audioSourceSanitizer = new AppAudioSourceSanitizer();

        // The tap command wraps the async sheet check, so the view model only needs a command and
        // not the sheet handler.
        AudioSourceInfoControlViewModel = new AudioSourceInfoControlViewModel
        {
            AudioSourceTappedCommand = new RelayCommand(async () => await ShowSheetIfAnyToShowAsync())
        };
    }

    /// <summary>
    /// Set by the owner; executed after each update that has both a product and non-null sources.
    /// </summary>
    public RelayCommand? AudioSourceUpdatedCommand { get; set; }
    public AudioSourceInfoControlViewModel AudioSourceInfoControlViewModel { get; }

    public bool IsInCall => _latestsAudioSource?.AudioSource is AppAudioSource.Call;

    /// <summary>
    /// A call counts as Bluetooth here, so connected devices are also listed during a call.
    /// </summary>
    private bool IsCurrentAudioSourceBluetooth => _latestsAudioSource?.AudioSource is AppAudioSource.Bluetooth or AppAudioSource.Call;

    /// <summary>
    /// False when there is no product or no product type, not only when Syrotec is unsupported.
    /// </summary>
    private bool SupportsDualSourceDisplay => CurrentProduct?.ProductType?.Capabilities.TypeCapabilities.SupportsSyrotec == true;

    protected override void DetermineStateOfProduct()
    {
        DetermineVisibility();
    }

    protected override void PreNewProduct()
    {
        // Cleared so that a new product never shows or opens a sheet for the previous product's
        // sources.
        _latestsAudioSource = null;
    }

    protected override void OnLoadOnlineProduct()
    {
        if (CurrentProduct is not null)
        {
            _logger.Debug(() => $"Loading");
            // The read runs without blocking the load, and a failure is only logged, so the
            // control keeps its previous state until an event arrives.
            BackgroundTask.RunNonBlocking(ReadCurrentAudioSourcesAsync(), ex => _logger.Error(ex, $"Failed to get initial product information"));

            CurrentProduct.Playback.AudioSourceChanged += OnPlaybackAudioSourceChanged;

            if (CurrentProduct is ISyrotecProduct syrotecProduct)
            {
                var audioSourceManager = syrotecProduct.SyrotecBluetoothDevicesManager;
                // Subscribes under the same condition that unload checks, so attach and detach
                // stay paired.
                if (audioSourceManager?.IsSupported == true)
                {
                    syrotecProduct.SyrotecBluetoothDevicesManager.InitializationCompleted += OnBluetoothDeviceManagerInitializationCompleted;
                    syrotecProduct.SyrotecBluetoothDevicesManager.DevicesStatusChanged += OnBluetoothDevicesStatusChanged;
                    syrotecProduct.SyrotecSpatialAudio.SampleRateChanged += OnSampleRateChanged;
                }
            }
        }
    }

    protected override void OnUnloadProduct()
    {
        if (CurrentProduct is not null)
        {
            CurrentProduct.Playback.AudioSourceChanged -= OnPlaybackAudioSourceChanged;

            if (CurrentProduct is ISyrotecProduct syrotecProduct)
            {
                var audioSourceManager = syrotecProduct.SyrotecBluetoothDevicesManager;
                if (audioSourceManager?.IsSupported == true)
                {
                    syrotecProduct.SyrotecBluetoothDevicesManager.InitializationCompleted -= OnBluetoothDeviceManagerInitializationCompleted;
                    syrotecProduct.SyrotecBluetoothDevicesManager.DevicesStatusChanged -= OnBluetoothDevicesStatusChanged;
                    syrotecProduct.SyrotecSpatialAudio.SampleRateChanged -= OnSampleRateChanged;
                }
            }
        }

        // Sources survive an unload while the product is still connected; they are dropped only
        // once it is disconnected.
        if (!IsProductConnected)
        {
            _latestsAudioSource = null;
        }
    }

    private async Task ReadCurrentAudioSourcesAsync()
    {
        if (CurrentProduct is not null)
        {
            _logger.Debug(() => "Reading audioSource started");
            SetPlaybackAudioSource(await CurrentProduct.Playback.GetAudioSourceAsync());
            _logger.Debug(() => "Reading audioSource ended");
        }
    }

    private void OnPlaybackAudioSourceChanged(object? sender, AppAudioSources audioSources)
    {
        _logger.Debug(() => $"Playback audio source changed: {audioSources.AudioSource}");
        SetPlaybackAudioSource(audioSources);
    }

    private void OnSampleRateChanged(object? sender, SpatialAudioValues.SampleRate sampleRate)
    {
        if (CurrentProduct is IPortableProduct portableProduct)
        {
            // Redraws using the stored sources and the new sample rate, which the sanitizer
            // receives when choosing the primary source.
            SetPortableAudioSourceInfoAsync(portableProduct, _latestsAudioSource!, sampleRate);
        }
    }

    private void OnBluetoothDeviceManagerInitializationCompleted(object? sender, EventArgs e)
    {
        SetBluetoothDevicesAudioSourceInfoIfAny();
    }

    private void OnBluetoothDevicesStatusChanged(object? sender, EventArgs e)
    {
        SetBluetoothDevicesAudioSourceInfoIfAny();
    }

    private void SetPlaybackAudioSource(AppAudioSources? audioSources)
    {
        // Stored even when null, so a null read also clears IsInCall and the sheet input.
        _latestsAudioSource = audioSources;

        if (CurrentProduct is not null && audioSources is not null)
        {
            _logger.Debug(() => $"Updating audio source: {audioSources?.AudioSource}");
            if (CurrentProduct is IPortableProduct portableProduct)
            {
                BackgroundTask.RunNonBlocking(SetPortableAudioSourceInfoAsync(portableProduct, audioSources!), true);

            }
            else
            {
                Unfinished.Maintenance.TODO("We only show audio sources, if for portable products - remove this?");
                // Non-portable products get a single text and image derived from the primary
                // source only.
                AudioSourceInfoControlViewModel.SetSingleAudioSourceState(
                    AppAudioSourceConverter.GetAudioSourceTextOrNull(audioSources.AudioSource),
                    AppAudioSourceConverter.GetAudioSourceImageOrNull(audioSources.AudioSource));
            }
            AudioSourceUpdatedCommand?.TryExecute();
        }
        else
        {
            // Either no product or null sources lands here and clears every part of the control.
            AudioSourceInfoControlViewModel.ResetAll();
            _logger.Debug(() => "No product, no SetPlaybackAudioSource");
        }
    }

    private async Task ShowSheetIfAnyToShowAsync()
    {
        if (_bluetoothDeviceManagementSheetHandler.HasSheetToShow(CurrentProduct, _latestsAudioSource))
        {
            await _bluetoothDeviceManagementSheetHandler.OpenBluetoothDevicesSheetAsync(CurrentProduct, _latestsAudioSource!);
        }
    }

    private async Task SetPortableAudioSourceInfoAsync(IPortableProduct portableProduct, AppAudioSources audioSources, SpatialAudioValues.SampleRate? sampleRate = null)
    {
        // The device list takes precedence: only when no devices were shown does the duo
        // primary/secondary view appear, with the active-source row hidden.
        if (!SetBluetoothDevicesAudioSourceInfoIfAny())
        {
            var (primaryAudioSourceText, primaryAudioSourceImage, appPrimaryAudioSource) = await GetPrimarySourceAsync(portableProduct, audioSources, sampleRate);

            var secondaryAudioSourceText = AppAudioSourceConverter.GetAudioSourceTextOrNull(audioSources.SecondaryAudioSource);
            var secondaryAudioSourceImage = AppAudioSourceConverter.GetAudioSourceImageOrNull(audioSources.SecondaryAudioSource);
            // The secondary source is converted directly without the sanitizer; its text and image
            // may be null.
            AudioSourceInfoControlViewModel.SetDuoAudioSourceState(primaryAudioSourceText, secondaryAudioSourceText, primaryAudioSourceImage, secondaryAudioSourceImage);
            AudioSourceInfoControlViewModel.CurrentActiveSourceViewModel.IsVisible = false;
        }
        else if (SupportsDualSourceDisplay)
        {
            var (primaryAudioSourceText, primaryAudioSourceImage, appPrimaryAudioSource) = await GetPrimarySourceAsync(portableProduct, audioSources, sampleRate);

            AudioSourceInfoControlViewModel.SetCurrentActiveSource(
                primaryAudioSourceText,
                primaryAudioSourceImage,
                show: appPrimaryAudioSource is not AppAudioSource.Bluetooth);
        }
    }

#pragma warning disable S1226
    /// <summary>
    /// The sanitizer may replace the reported primary source. The text uses the product's Xbox
    /// status, and only the image may be null.
    /// </summary>
    private async Task<(string primaryAudioSourceText, Core.Models.Images.ImageType? primaryAudioSourceImage, AppAudioSource? appPrimaryAudioSource)> GetPrimarySourceAsync(
        IPortableProduct portableProduct, AppAudioSources audioSources, SpatialAudioValues.SampleRate? sampleRate = null)
    {
        var appPrimaryAudioSource =
            await _audioSourceSanitizer.SanitizePrimaryAudioSourceIfNeededAsync(portableProduct, audioSources, sampleRate);

        var primaryAudioSourceText = AppAudioSourceConverter.GetAudioSourceText(appPrimaryAudioSource, portableProduct.Xbox.XboxStatus);
        var primaryAudioSourceImage = AppAudioSourceConverter.GetAudioSourceImageOrNull(appPrimaryAudioSource);

        return (primaryAudioSourceText, primaryAudioSourceImage, appPrimaryAudioSource);
    }
#pragma warning restore S1226

    private bool SetBluetoothDevicesAudioSourceInfoIfAny()
    {
        var result = false;
        // Returns true only when at least one connected device was written to the control; callers
        // use this to skip the duo source view.
        if (IsCurrentAudioSourceBluetooth || SupportsDualSourceDisplay)
        {
            if (CurrentProduct is ISyrotecProduct currentProduct)
            {
                var audioSourceManager = currentProduct.SyrotecBluetoothDevicesManager;
                if (audioSourceManager?.IsSupported == true)
                {
                    var connectedDevices = currentProduct.SyrotecBluetoothDevicesManager!.ConnectedDevices;
                    // With two devices, both names and play states are shown. With one, the second
                    // name is null and its playing flag is false. Devices beyond the second are
                    // ignored.
                    if (connectedDevices.FirstOrDefault() is { } firstDevice)
                    {
                        SyrotecBluetoothManagementDevice? secondDevice = connectedDevices.ElementAtOrDefault(1);
                        AudioSourceInfoControlViewModel.SetDuoAudioSourceWithPlayInformation(
                            firstDevice.GetNameOrFallback(),
                            secondDevice?.GetNameOrFallback(),
                            firstDevice.IsPlaying,
                            secondDevice?.IsPlaying ?? false,
                            primaryIcon: Core.Models.FontImage.FontImageEnum.AeSwitchHoriz);
                        result = true;
                    }
                    // Logged whenever the manager is supported, including when no device is
                    // connected.
                    _logger.Debug(() => $"Connected devices to show:{Environment.NewLine}1. {connectedDevices.ElementAtOrDefault(0)?.DebugString ?? "no first"}{Environment.NewLine}2. {connectedDevices.ElementAtOrDefault(1)?.DebugString ?? "no second"}");
                }
            }
        }
        return result;
    }

    private void DetermineVisibility()
    {
        var deviceHasAudioSourceInfo = CurrentProduct?.ProductType.Capabilities.PortableAudioCapabilities.SupportsAudioSourceInfo == true;
        var isBaldwin = CurrentProduct is IBaldwinProduct;

        // All three conditions must hold: the product reports audio-source info support, is a
        // Baldwin product, and is connected.
        AudioSourceInfoControlViewModel.IsVisible = deviceHasAudioSourceInfo && isBaldwin && IsProductConnected;
    }

    /// <summary>
    /// One static logger is shared by every instance of the controller.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(AppPageAndProductControlAudioSourceController));
}
