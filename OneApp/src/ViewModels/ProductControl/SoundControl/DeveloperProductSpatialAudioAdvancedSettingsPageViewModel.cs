/*
 * Drives a developer page that reads spatial audio settings from one connected product and writes
 * user changes back to it, through four sliders and five switches. OnViewInitializedAsync turns
 * the navigation parameter into a ProductInfo and resolves the product from it. OnDerivedLoadAsync
 * then subscribes the switch handlers and copies each device reading into its control, and
 * OnDerivedUnloadAsync removes those subscriptions. Slider changes go through a per-slider
 * ThrottlingExecutor into a Change method, while each switch handler compares the switch with a
 * cached status field. The handler sends the change and commits it to the cache on success, or
 * restores the switch from the cache on failure. If the product is missing, is not an
 * ISyrotecProduct or is disconnected at load, the page shows a general error and navigates back.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using OneApp.Syrotec.Interfaces;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Sliders;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.SpatialAudio;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.Utilities.Timers;
using OneApp.Strings;
using System;
using static OneApp.Strings.Unfinished.DH14;
using static OneApp.Core.Models.Product.SpatialAudio.SpatialAudioValues;

namespace OneApp.ViewModels.ProductControl.SoundControl
{
    public class DeveloperProductSpatialAudioAdvancedSettingsPageViewModel : ContentArchetypeViewModel
    {
        /// <summary>
        /// One logger is shared by every instance of this view model and is used only for the debug
        /// lines written after a successful switch change.
        /// </summary>
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(DeveloperProductSpatialAudioAdvancedSettingsPageViewModel));

        /// <summary>
        /// Key of the navigation parameter whose value must be a JSON-serialized ProductInfo;
        /// OnViewInitializedAsync reads it with the indexer, so the parameter must be present.
        /// </summary>
        public const string ParameterKey = "ParameterKey";
        private readonly IAppServices _appServices;
        /// <summary>
        /// Interval handed to all four slider executors, converted to whole milliseconds when each
        /// executor is built.
        /// </summary>
        private readonly System.TimeSpan _delay;
        private readonly FloatingSliderViewModel _virtualSpeakerSliderViewModel;
        private readonly FloatingSliderViewModel _virtualEarSliderViewModel;
        private readonly FloatingSliderViewModel _centerReverbSliderViewModel;
        private readonly FloatingSliderViewModel _reverbSliderViewModel;
        /// <summary>
        /// Lazy wrapper, so the product list is created only on the first ProductManager access,
        /// which happens in OnViewInitializedAsync.
        /// </summary>
        private readonly System.Lazy<IProductList> _productManager;
        private readonly SwitchActionCellViewModel _spatialEqualiserSwitchViewModel;
        private readonly SwitchActionCellViewModel _roomSimulationSwitchViewModel;
        private readonly SwitchActionCellViewModel _enableHOPViewModel;
        private readonly CoreDeviceInformation _deviceInformation;

        /// <summary>
        /// Each executor wraps exactly one Change method below; sliders hand their values here
        /// instead of calling the device directly.
        /// </summary>
        private readonly ThrottlingExecutor<int> _virtualSpeakerExecutor;
        private readonly ThrottlingExecutor<int> _virtualEarExecutor;
        private readonly ThrottlingExecutor<int> _centerReverbExecutor;
        private readonly ThrottlingExecutor<int> _reverbExecutor;

        /// <summary>
        /// Nullable because the device read can return null; null is shown as disabled and maps to
        /// an off switch through Convert.
        /// </summary>
        private StereoVirtualizerMode? _stereoVirtualizerStatus;
        private string _stereoVirtualizerStatusText;
        private SwitchActionCellViewModel _forceStereoVirtualizerViewModel;
        private SwitchActionCellViewModel _sampleRate96SwitchViewModel;
        private ProductInfo _productInfo;
        private IProduct _product;

        /// <summary>
        /// These four fields cache the last value known to be on the device. The switch handlers
        /// compare against them to tell a user change from a programmatic one, and they are updated
        /// only after a successful write.
        /// </summary>
        private bool _spatialEqualiserStatus;
        private bool _roomSimulationStatus;
        private bool _enableHOPStatus;
        private bool _sampleRateIs96Status;
        private string _spatialEqualiserStatusText;
        private string _roomCompensationStatusText;
        private string _enableHOPStatusText;
        private string _sampleRateIs96StatusText;

        public DeveloperProductSpatialAudioAdvancedSettingsPageViewModel(IAppServices appServices, System.Lazy<IProductList> productList, CoreDeviceInformation deviceInformation)
        {
            // Fixed at 500 ms; for example, the executors below receive (int)500.0 = 500.
            this._delay = System.TimeSpan.FromMilliseconds(500);
            _stereoVirtualizerStatusText = string.Empty;
            _spatialEqualiserStatusText = string.Empty;
            _roomCompensationStatusText = string.Empty;
            _enableHOPStatusText = string.Empty;
            _sampleRateIs96StatusText = string.Empty;

            this._appServices = appServices;
            this._productManager = productList;
            _deviceInformation = deviceInformation;
            PageTitle = DoNotTranslate("Advanced Spatial Audio Settings");

            // All four executors are built before the sliders so the slider commands can bind to
            // their ChangeValue methods.
            _virtualSpeakerExecutor = new ThrottlingExecutor<int>(ChangeVirtualSpeakerAngleAsync, (int)_delay.TotalMilliseconds);
            _virtualEarExecutor = new ThrottlingExecutor<int>(ChangeVirtualEarAngleAsync, (int)_delay.TotalMilliseconds);
            _centerReverbExecutor = new ThrottlingExecutor<int>(ChangeCenterReverbAsync, (int)_delay.TotalMilliseconds);
            _reverbExecutor = new ThrottlingExecutor<int>(ChangeReverbAsync, (int)_delay.TotalMilliseconds);

            _virtualSpeakerSliderViewModel = new FloatingSliderViewModel(DoNotTranslate("Virtual Speaker Angle"), 0, 90, 0)
            {
                UpdateOnSlide = true
            };
            // The lambda forwards each reported slider value to the executor rather than to the
            // device.
            _virtualSpeakerSliderViewModel.ValueChangedCommand = new Command<int>((value) =>
            {
                _virtualSpeakerExecutor.ChangeValue(value);
            });

            _virtualEarSliderViewModel = new FloatingSliderViewModel(DoNotTranslate("Virtual Ear Angle"), 0, 90, 0)
            {
                UpdateOnSlide = true
            };
            // The method group behaves the same as the lambda used for the speaker slider.
            _virtualEarSliderViewModel.ValueChangedCommand = new Command<int>(_virtualEarExecutor.ChangeValue);

            _centerReverbSliderViewModel = new FloatingSliderViewModel(DoNotTranslate("Center Reverb"), 0, 16, 0)
            {
                UpdateOnSlide = true
            };
            _centerReverbSliderViewModel.ValueChangedCommand = new Command<int>(_centerReverbExecutor.ChangeValue);

            _reverbSliderViewModel = new FloatingSliderViewModel(DoNotTranslate("Reverb"), 0, 16, 0)
            {
                UpdateOnSlide = true
            };
            _reverbSliderViewModel.ValueChangedCommand = new Command<int>(_reverbExecutor.ChangeValue);

            _spatialEqualiserSwitchViewModel = new SwitchActionCellViewModel(DoNotTranslate("Spatial Equaliser"), false);
            _roomSimulationSwitchViewModel = new SwitchActionCellViewModel(DoNotTranslate("Room simulation"), false);
            _enableHOPViewModel = new SwitchActionCellViewModel(DoNotTranslate("Enable HOP"), false);
            _forceStereoVirtualizerViewModel = new SwitchActionCellViewModel(DoNotTranslate("Enable HRTFs"), false);
            // Labelled as a test-only switch; its off state is treated as 48 kHz by the handler
            // and by the status text.
            _sampleRate96SwitchViewModel = new SwitchActionCellViewModel(DoNotTranslate("Force headset to 96k"), false)
            {
                SubTitle = DoNotTranslate("for testing purposes only. If set to false, then sample rate is 48"),
            };
        }

        public FloatingSliderViewModel VirtualSpeakerSliderViewModel => _virtualSpeakerSliderViewModel;
        public FloatingSliderViewModel VirtualEarSliderViewModel => _virtualEarSliderViewModel;
        public FloatingSliderViewModel CenterReverbSliderViewModel => _centerReverbSliderViewModel;
        public FloatingSliderViewModel ReverbSliderViewModel => _reverbSliderViewModel;

        public SwitchActionCellViewModel SpatialEqualiserSwitchViewModel => _spatialEqualiserSwitchViewModel;
        public SwitchActionCellViewModel RoomCompensationSwitchViewModel => _roomSimulationSwitchViewModel;
        public SwitchActionCellViewModel EnableHOPViewModel => _enableHOPViewModel;

        /// <summary>
        /// Bound to the switch labelled "Enable HRTFs"; its on state means
        /// StereoVirtualizerMode.Enable and its off state means EnableOnlyReverb.
        /// </summary>
        public SwitchActionCellViewModel ForceStereoVirtualizerViewModel => _forceStereoVirtualizerViewModel;
        public string SpatialEqualiserStatusText
        {
            get { return _spatialEqualiserStatusText; }
            set
            {
                Set(ref _spatialEqualiserStatusText, value);
            }
        }
        public string RoomCompensationStatusText
        {
            get { return _roomCompensationStatusText; }
            set
            {
                Set(ref _roomCompensationStatusText, value);
            }
        }
        public string EnableHOPStatusText
        {
            get { return _enableHOPStatusText; }
            set
            {
                Set(ref _enableHOPStatusText, value);
            }
        }

        public string StereoVirtualizerStatusText
        {
            get { return _stereoVirtualizerStatusText; }
            set
            {
                Set(ref _stereoVirtualizerStatusText, value);
            }
        }

        public SwitchActionCellViewModel SampleRate96SwitchViewModel => _sampleRate96SwitchViewModel;
        public string SampleRateIs96StatusText
        {
            get { return _sampleRateIs96StatusText; }
            set
            {
                Set(ref _sampleRateIs96StatusText, value);
            }
        }

        /// <summary>
        /// Lets the page show the long title set in the constructor.
        /// </summary>
        protected override bool LongTitleAllowed => true;

        /// <summary>
        /// The first read creates the product list through the Lazy wrapper.
        /// </summary>
        private IProductList ProductManager => _productManager.Value;

        protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            // A JSON text of null deserializes to null, which leads to the branch below.
            _productInfo = JsonSerializer.Deserialize<ProductInfo>(parameters[ParameterKey]);

            if (_productInfo == null)
            {
                // The exit request does not stop this method, so the lookup below still runs, and
                // the null-conditional hands it a null id in that case.
                ExitOnSomeError();
            }

            // _product may end up null; every later device call first checks that it is an
            // ISyrotecProduct and is connected.
            _product = ProductManager.ResolveByJabberId(_productInfo?.JabberId);

            // The base call runs on both paths, after _product has been set.
            return base.OnViewInitializedAsync(parameters);
        }

        protected override async Task OnDerivedLoadAsync()
        {
            // Handlers are attached before the device values are copied in, so each cache field
            // below is set before its switch, and any handler raised by that assignment sees equal
            // values and returns.
            SpatialEqualiserSwitchViewModel.ValueChanged += OnSpatialEqualiserValueChangedAsync;
            RoomCompensationSwitchViewModel.ValueChanged += OnRoomSimulationValueChangedAsync;
            EnableHOPViewModel.ValueChanged += OnEnableHOPChangedAsync;
            ForceStereoVirtualizerViewModel.ValueChanged += OnForceStereoVirtualizerViewModelChanged;
            SampleRate96SwitchViewModel.ValueChanged += OnSampleRate96SwitchChangedAsync;

            // Covers the case where the product could not be resolved, is not an ISyrotecProduct,
            // or is not connected; the page then reports a general error and navigates back.
            if (_product is ISyrotecProduct baldwinProduct && _product.IsConnected)
            {
                // The readings are awaited one after another, so the controls fill in order, and a
                // later read waits for the earlier ones.
                var virtualSpeakerAngle = await baldwinProduct.SyrotecSpatialAudio.GetVirtualSpeakerAngleAsync();
                // Readings of -1 or -2 are not applied, and the slider keeps its current value,
                // which is 0 on a first load.
                if (virtualSpeakerAngle != -2 && virtualSpeakerAngle != -1)
                {
                    VirtualSpeakerSliderViewModel.Value = virtualSpeakerAngle;
                }

                var virtualEarAngle = await baldwinProduct.SyrotecSpatialAudio.GetVirtualEarAngleAsync();
                if (virtualEarAngle != -2 && virtualEarAngle != -1)
                {
                    VirtualEarSliderViewModel.Value = virtualEarAngle;
                }

                var centerReverb = await baldwinProduct.SyrotecSpatialAudio.GetCenterReverbAmountAsync();
                if (centerReverb != -2 && centerReverb != -1)
                {
                    CenterReverbSliderViewModel.Value = centerReverb;
                }

                var reverb = await baldwinProduct.SyrotecSpatialAudio.GetReverbAmountAsync();
                if (reverb != -2 && reverb != -1)
                {
                    ReverbSliderViewModel.Value = reverb;
                }

                // The cache is written before the switch so that
                // OnSpatialEqualiserValueChangedAsync, if raised, finds them equal and does not
                // write back to the device.
                _spatialEqualiserStatus = await baldwinProduct.SyrotecSpatialAudio.GetSpatialEqualiserAsync();
                SpatialEqualiserSwitchViewModel.Value = _spatialEqualiserStatus;
                SpatialEqualiserStatusText = $"Spatial Equaliser status: {(_spatialEqualiserStatus ? "enabled" : "disabled")}";

                _roomSimulationStatus = await baldwinProduct.SyrotecSpatialAudio.GetRoomSimulationAsync();
                RoomCompensationSwitchViewModel.Value = _roomSimulationStatus;
                RoomCompensationStatusText = $"Room simulation status: {(_roomSimulationStatus ? "enabled" : "disabled")}";

                _enableHOPStatus = await baldwinProduct.SyrotecSpatialAudio.GetHOPStatusAsync();
                EnableHOPViewModel.Value = _enableHOPStatus;
                EnableHOPStatusText = $"HOP status: {(_enableHOPStatus ? "enabled" : "disabled")}";

                // A null reading raises an error notification but loading continues, and null is
                // then shown as disabled with the switch off.
                _stereoVirtualizerStatus = await baldwinProduct.SyrotecSpatialAudio.GetStereoVirtualizerAsync();
                if (_stereoVirtualizerStatus == null)
                {
                    _appServices.Notification.ShowNotification(new NotificationMessage(DoNotTranslate("Something is wrong with Stereo Virtualizer"), NotificationType.Error));
                }

                // Enable gives "enabled", EnableOnlyReverb gives the reverb-only text, and any
                // other value, including null, gives "disabled".
                StereoVirtualizerStatusText = $"Stereo virtualizer status: {(_stereoVirtualizerStatus == StereoVirtualizerMode.Enable ? "enabled" : _stereoVirtualizerStatus == StereoVirtualizerMode.EnableOnlyReverb ? "Stereo virtualizer reverb only mode" : "disabled")}";
                // Matches Convert(_stereoVirtualizerStatus), so the stereo virtualizer handler
                // returns early if this assignment raises it.
                ForceStereoVirtualizerViewModel.Value = _stereoVirtualizerStatus == StereoVirtualizerMode.Enable;

                var sampleRateStatus = await baldwinProduct.SyrotecSpatialAudio.GetSampleRateAsync();
                // Any rate other than SampleRate96 counts as off; for example, a SampleRate48
                // reading sets the switch off and the text to "Sample rate is 48".
                _sampleRateIs96Status = sampleRateStatus == SpatialAudioValues.SampleRate.SampleRate96;
                SampleRate96SwitchViewModel.Value = _sampleRateIs96Status;
                SampleRateIs96StatusText = $"Sample rate is {((_sampleRateIs96Status) ? "96" : "48")}";
            }
            else
            {
                // Covers a product that is missing, not an ISyrotecProduct, or not connected; no
                // control is filled from the device.
                ExitOnSomeError();
            }
        }

        protected override Task OnDerivedUnloadAsync()
        {
            // Mirrors the subscriptions in OnDerivedLoadAsync; without this a second load would
            // attach each handler again and every switch change would run its handler twice.
            SpatialEqualiserSwitchViewModel.ValueChanged -= OnSpatialEqualiserValueChangedAsync;
            RoomCompensationSwitchViewModel.ValueChanged -= OnRoomSimulationValueChangedAsync;
            EnableHOPViewModel.ValueChanged -= OnEnableHOPChangedAsync;
            ForceStereoVirtualizerViewModel.ValueChanged -= OnForceStereoVirtualizerViewModelChanged;
            SampleRate96SwitchViewModel.ValueChanged -= OnSampleRate96SwitchChangedAsync;

            return base.OnDerivedUnloadAsync();
        }

        /// <summary>
        /// Called by _virtualSpeakerExecutor with a slider value; the call is skipped without
        /// notice when the product is not connected. engineType holds the bool success result, and
        /// on failure only a notification appears while the slider keeps the rejected value.
        /// </summary>
        private async void ChangeVirtualSpeakerAngleAsync(int value)
        {
            if (_product is ISyrotecProduct baldwinProduct && _product.IsConnected)
            {
                var engineType = await baldwinProduct.SyrotecSpatialAudio.ChangeVirtualSpeakerAngleAsync(value);
                if (!engineType)
                {
                    _appServices.Notification.ShowNotification(new NotificationMessage(DoNotTranslate("Something went wrong changing Virtual Speaker Angle"), NotificationType.Error));
                }
            }
        }

        /// <summary>
        /// Same flow as ChangeVirtualSpeakerAngleAsync, driven by _virtualEarExecutor.
        /// </summary>
        private async void ChangeVirtualEarAngleAsync(int value)
        {
            if (_product is ISyrotecProduct baldwinProduct && _product.IsConnected)
            {
                var engineType = await baldwinProduct.SyrotecSpatialAudio.ChangeVirtualEarAngleAsync(value);
                if (!engineType)
                {
                    _appServices.Notification.ShowNotification(new NotificationMessage(DoNotTranslate("Something went wrong changing Virtual Ear Angle"), NotificationType.Error));
                }
            }
        }

        /// <summary>
        /// Same flow, driven by _centerReverbExecutor for the center reverb slider.
        /// </summary>
        private async void ChangeCenterReverbAsync(int value)
        {
            if (_product is ISyrotecProduct baldwinProduct && _product.IsConnected)
            {
                var engineType = await baldwinProduct.SyrotecSpatialAudio.ChangeCenterReverbAmountAsync(value);
                if (!engineType)
                {
                    _appServices.Notification.ShowNotification(new NotificationMessage(DoNotTranslate("Something went wrong changing Center Reverb"), NotificationType.Error));
                }
            }
        }

        /// <summary>
        /// Same flow, driven by _reverbExecutor for the reverb slider.
        /// </summary>
        private async void ChangeReverbAsync(int value)
        {
            if (_product is ISyrotecProduct baldwinProduct && _product.IsConnected)
            {
                var engineType = await baldwinProduct.SyrotecSpatialAudio.ChangeReverbAmountAsync(value);
                if (!engineType)
                {
                    _appServices.Notification.ShowNotification(new NotificationMessage(DoNotTranslate("Something went wrong changing Reverb"), NotificationType.Error));
                }
            }
        }
        /// <summary>
        /// The event argument is ignored; the switch's current Value is compared with the cache, so
        /// assignments that match the cache, such as the restore below, change nothing on the
        /// device.
        /// </summary>
        private async void OnSpatialEqualiserValueChangedAsync(object sender, bool e)
        {
            if (_spatialEqualiserStatus != _spatialEqualiserSwitchViewModel.Value)
            {
                // If the product is not connected, the switch keeps the new value while the cache
                // stays old, and the status text is not refreshed.
                if (_product is ISyrotecProduct baldwinProduct && _product.IsConnected)
                {
                    var result = await baldwinProduct.SyrotecSpatialAudio.ChangeSpatialEqualiserAsync(_spatialEqualiserSwitchViewModel.Value);
                    if (!result)
                    {
                        _appServices.Notification.ShowNotification(new NotificationMessage(DoNotTranslate("Something went wrong changing Dolby Audio for Wearables"), NotificationType.Error));
                        // The cached status is written back to the switch on failure, and it is
                        // left unchanged, so the switch and the device agree
                        // again.
                        _spatialEqualiserSwitchViewModel.Value = _spatialEqualiserStatus;
                        return;
                    }

                    // The cache is committed only after the device confirms, so a later failure
                    // can restore this value.
                    _spatialEqualiserStatus = _spatialEqualiserSwitchViewModel.Value;
                    SpatialEqualiserStatusText = $"Spatial Equaliser status: {(_spatialEqualiserStatus ? "enabled" : "disabled")}";
                    _logger.Debug(() => $"OnSpatialEqualiserValueChangedAsync {result}");
                }
            }
        }

        /// <summary>
        /// Same compare, send, then commit-or-restore pattern as
        /// OnSpatialEqualiserValueChangedAsync, applied to room simulation and
        /// RoomCompensationStatusText.
        /// </summary>
        private async void OnRoomSimulationValueChangedAsync(object sender, bool e)
        {
            if (_roomSimulationStatus != _roomSimulationSwitchViewModel.Value)
            {
                if (_product is ISyrotecProduct baldwinProduct && _product.IsConnected)
                {
                    var result = await baldwinProduct.SyrotecSpatialAudio.ChangeRoomSimulationAsync(_roomSimulationSwitchViewModel.Value);
                    if (!result)
                    {
                        _appServices.Notification.ShowNotification(new NotificationMessage(DoNotTranslate("Something went wrong changing Dolby Audio for Wearables"), NotificationType.Error));
                        // Restores the switch from the unchanged cache, so the re-entrant call
                        // finds them equal and stops.
                        _roomSimulationSwitchViewModel.Value = _roomSimulationStatus;
                        return;
                    }

                    _roomSimulationStatus = _roomSimulationSwitchViewModel.Value;
                    RoomCompensationStatusText = $"Room simulation status: {(_roomSimulationStatus ? "enabled" : "disabled")}";
                    _logger.Debug(() => $"OnRoomSimulationValueChangedAsync {result}");
                }
            }
        }

        /// <summary>
        /// Same pattern written with an early return; the cached HOP status is the value last
        /// confirmed by the device.
        /// </summary>
        private async void OnEnableHOPChangedAsync(object sender, bool e)
        {
            if (_enableHOPStatus == _enableHOPViewModel.Value)
            {
                return;
            }

            if (_product is ISyrotecProduct baldwinProduct && _product.IsConnected)
            {
                var result = await baldwinProduct.SyrotecSpatialAudio.ChangeHOPStatusAsync(_enableHOPViewModel.Value);
                if (!result)
                {
                    _appServices.Notification.ShowNotification(new NotificationMessage(DoNotTranslate("Something went wrong changing HOP status"), NotificationType.Error));
                    // Writing the cached status back re-raises ValueChanged, and the early return
                    // above stops it, as it now equals the cached status.
                    _enableHOPViewModel.Value = _enableHOPStatus;
                    return;
                }

                _enableHOPStatus = _enableHOPViewModel.Value;
                EnableHOPStatusText = $"HOP status: {(_enableHOPStatus ? "enabled" : "disabled")}";
                _logger.Debug(() => $"OnEnableHOPChangedAsync {result}");
            }
        }

        /// <summary>
        /// Compares through Convert, where both EnableOnlyReverb and null map to false. For
        /// example, with status null and the switch turned on, false differs from true, so Enable
        /// is sent, and on success the status becomes Enable.
        /// </summary>
        private async void OnForceStereoVirtualizerViewModelChanged(object sender, bool e)
        {
            if (Convert(_stereoVirtualizerStatus) == _forceStereoVirtualizerViewModel.Value)
            {
                return;
            }

            if (_product is ISyrotecProduct baldwinProduct && _product.IsConnected)
            {
                // Turning the switch off sends EnableOnlyReverb, because the bool Convert has only
                // two outcomes.
                var result = await baldwinProduct.SyrotecSpatialAudio.ChangeStereoVirtualizerAsync(Convert(_forceStereoVirtualizerViewModel.Value));
                if (!result)
                {
                    _appServices.Notification.ShowNotification(new NotificationMessage(DoNotTranslate("Something went wrong changing Stereo Virtualizer status"), NotificationType.Error));
                    // Restores the switch to the bool form of the cached mode, which a later call
                    // with the same cache treats as no change.
                    _forceStereoVirtualizerViewModel.Value = Convert(_stereoVirtualizerStatus);
                    return;
                }

                // After a successful write the cache holds Enable or EnableOnlyReverb and is no
                // longer null.
                _stereoVirtualizerStatus = Convert(_forceStereoVirtualizerViewModel.Value);
                // result is true at this point, so the label depends only on the mode and uses
                // different wording from the text set during load.
                StereoVirtualizerStatusText = $"Stereo virtualizer status: {((_stereoVirtualizerStatus == StereoVirtualizerMode.Enable) && result ? "Stereo Virtualizer Enabled Mode" : "Stereo Virtualizer Reverb Only Mode")}";
                _logger.Debug(() => $"OnForceStereoVirtualizerViewModelChanged {result}");
            }
        }

        /// <summary>
        /// Maps the switch to SampleRate96 when on and SampleRate48 when off, then uses the same
        /// commit-or-restore pattern on the cached flag.
        /// </summary>
        private async void OnSampleRate96SwitchChangedAsync(object sender, bool e)
        {
            if (_sampleRateIs96Status == _sampleRate96SwitchViewModel.Value)
            {
                return;
            }

            if (_product is ISyrotecProduct baldwinProduct && _product.IsConnected)
            {
                var result = await baldwinProduct.SyrotecSpatialAudio.ChangeSampleRateAsync(_sampleRate96SwitchViewModel.Value ? SpatialAudioValues.SampleRate.SampleRate96 : SpatialAudioValues.SampleRate.SampleRate48);
                if (!result)
                {
                    _appServices.Notification.ShowNotification(new NotificationMessage(DoNotTranslate("Something went wrong changing Sample Rate"), NotificationType.Error));
                    _sampleRate96SwitchViewModel.Value = _sampleRateIs96Status;
                    return;
                }

                _sampleRateIs96Status = _sampleRate96SwitchViewModel.Value;
                SampleRateIs96StatusText = $"Sample rate is {((_sampleRateIs96Status) ? "96" : "48")}";
                _logger.Debug(() => $"OnSampleRate96SwitchChangedAsync {result}");
            }
        }

        /// <summary>
        /// Shows the general error notification, then leaves by navigating back one page; callers
        /// continue running after it returns.
        /// </summary>
        private void ExitOnSomeError()
        {
            _appServices.Notification.ShowNotification(new NotificationMessage(OneApp.Strings.FeatureResources.GeneralError, NotificationType.Error));
            _appServices.Navigation.GoBack(1);
        }
        /// <summary>
        /// Only Enable maps to true; EnableOnlyReverb, null and any other value map to false.
        /// </summary>
        private bool Convert(StereoVirtualizerMode? virtualizerMode)
        {
            return virtualizerMode switch
            {
                StereoVirtualizerMode.Enable => true,
                StereoVirtualizerMode.EnableOnlyReverb => false,
                _ => false
            };
        }

        /// <summary>
        /// The inverse has just two outcomes: true gives Enable and false gives EnableOnlyReverb,
        /// never null.
        /// </summary>
        private StereoVirtualizerMode Convert(bool virtualizerMode)
        {
            return virtualizerMode switch
            {
                true => StereoVirtualizerMode.Enable,
                false => StereoVirtualizerMode.EnableOnlyReverb
            };
        }
    }
}
