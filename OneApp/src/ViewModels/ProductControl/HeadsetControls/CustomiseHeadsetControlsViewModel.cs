/*
 * Backs a page where the user views and changes what each gesture does on a headset's touch disc,
 * wheel and button, for the left or the right side. Initialization resolves the product from a
 * JabberId parameter, creates three customiser helpers and works out whether a software update
 * banner is shown. Loading then fetches the product's gesture mappings once, hands the same list
 * to every helper and fills the cells' info texts for the selected side. The selected side and
 * element are strings compared against localized resource text, and the element also picks which
 * helper (_currentHandler) builds the option sheet and writes a new mapping. Tapping a cell opens
 * a radio-list sheet whose Done button parses the chosen action, sends it through that helper and
 * reloads the side on success, while a reset action, a touch-disable switch and reachability
 * events enable, disable or refresh the cells.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using OneApp.Syrotec.Interfaces;
using OneApp.Application.Extensions;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.Custom;
using OneApp.Controls.ViewModels.Dialogs;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Enums;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Gesture;
using OneApp.Extensions;
using OneApp.Helpers.HeadsetControls;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.Styles;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Messaging.Analytics;
using FeatureResources=OneApp.Strings.FeatureResources;
namespace OneApp.ViewModels.ProductControl.HeadsetControls
{
    /// <summary>
    /// Page view model whose cells are built once in the constructor and only get their info
    /// values, enabled state and the product image changed afterwards. Almost all device work waits
    /// until OnDerivedLoadAsync has found a gesture config manager.
    /// </summary>
    public class CustomiseHeadsetControlsViewModel : ContentArchetypeViewModel
    {
        /// <summary>
        /// Key under which the navigation parameters carry the product's JabberId.
        /// OnViewInitializedAsync reads it with an empty-string default.
        /// </summary>
        public const string JabberIdKey = "CustomiseHeadsetControlsViewModel";
        /// <summary>
        /// Only read through AppServices, which only NavigateToUpdatePage uses, so the services
        /// instance is created the first time the user follows the update button.
        /// </summary>
        private readonly Lazy<IAppServices> _appServices;
        private readonly IProductList _productList;
        private readonly ISheetManager _sheetManager;
        private readonly INotificationManager _notificationManager;
        private readonly ITinyMessengerHub _messengerHub;
        /// <summary>
        /// Supplies the list of available actions for a gesture when a selection sheet opens. It is
        /// built from ProductInfo, which may be null if no product was resolved.
        /// </summary>
        private HeadsetControlsCustomisationHelper _helper;
        /// <summary>
        /// The wheel, touch and button helpers are created in OnViewInitializedAsync and given the
        /// same mapping list by Init, on load and after a reset. Their Mappings are what the Load
        /// methods read to fill the cells.
        /// </summary>
        private WheelGestureCustomiserHelper _wheelHelper;
        private TouchGestureCustomiserHelper _touchHelper;
        private ButtonHeadsetCustomiserHelper _buttonHelper;
        /// <summary>
        /// Expected to hold the text of TouchDiscId, WheelId or ButtonId; any other value makes
        /// GetCurrentComponentForCurrentSide throw when a cell is tapped.
        /// </summary>
        private string _currentCustomisationElement;
        /// <summary>
        /// Holds the text of LeftSideId or RightSideId. Every comparison checks only against
        /// LeftSideId, so any other string is handled as the right side.
        /// </summary>
        private string _currentSide;
        /// <summary>
        /// The mapping being edited: created with a Disabled placeholder action when a sheet opens,
        /// given the chosen action on Done, then sent to the helper and into the analytics message.
        /// </summary>
        private GestureMapping _currentGesture;
        /// <summary>
        /// The most recently opened sheet. GetSelectedGestureAction reads the selection from its
        /// radio group when Done is pressed.
        /// </summary>
        private RadioListSheetModel _currentlyOpenedSheetModel;
        /// <summary>
        /// Helper that matches the selected element; it builds the sheet's options and applies the
        /// new mapping. It starts as the touch helper and is swapped only in
        /// ChangeCustomisationElement.
        /// </summary>
        private IGestureCustomiserHelper _currentHandler;
        private bool _supportsBackgroundSoftwareUpdate;
        private AppDialogViewModel _requiresUpdateNotificationVM;
        /// <summary>
        /// Backing field of RequiresSoftwareUpdate. OnDerivedLoadAsync reads it directly to decide
        /// whether the button cells become enabled.
        /// </summary>
        private bool _requiresSoftwareUpdate;
        public CustomiseHeadsetControlsViewModel(IProductList productList, ISheetManager sheetManager,
                                                 INotificationManager notificationManager,
                                                 ITinyMessengerHub messengerHub,
                                                 Lazy<IAppServices> appServices)
        {
            _productList = productList;
            _sheetManager = sheetManager;
            _notificationManager = notificationManager;
            _messengerHub = messengerHub;
            _appServices = appServices;
            ImageViewModel = new CustomImageViewModel();
            PageTitle = FeatureResources.PageTitleSettingsControls;
            // Each cell's command works out its component when tapped, not here, so it follows
            // whichever side and element are selected at that moment. The last argument is only
            // the initial info text; LoadTouchDiskGestureMappings replaces it with the product's
            // current action.
            TouchDiskMusicSingleTapViewModel = new(FeatureResources.ProductSupportDailyUseGestureTap,
                                                   new GuardedRelayCommand(() =>
                                                                               OpenSelectionSheet(
                                                                                   GestureContext.Music,
                                                                                   GestureType.Tap,
                                                                                   GetCurrentComponentForCurrentSide())),
                                                   null, ImageType.IconTap,
                                                   FeatureResources.DH2TutorialStep_PlayPause_Title);
            TouchDiskCallsSingleTapViewModel = new(FeatureResources.ProductSupportDailyUseGestureTap,
                new GuardedRelayCommand(() =>
                    OpenSelectionSheet(GestureContext.Call,
                        GestureType.Tap,
                        GetCurrentComponentForCurrentSide())),
                null, ImageType.IconTap,
                FeatureResources.GeneralActionUnmute);
            TouchDiskMusicSwipeForwardViewModel = new(FeatureResources.ProductSupportDailyUseGestureSwipeForward,
                new GuardedRelayCommand(() =>
                    OpenSelectionSheet(GestureContext.Music,
                        GestureType.SwipeForward,
                        GetCurrentComponentForCurrentSide())),
                null, ImageType.IconSkipNext,
                FeatureResources.GeneralNext);
            TouchDiskCallsSwipeForwardViewModel = new(FeatureResources.ProductSupportDailyUseGestureSwipeForward,
                new GuardedRelayCommand(() =>
                    OpenSelectionSheet(GestureContext.Call,
                        GestureType.SwipeForward,
                        GetCurrentComponentForCurrentSide())),
                null, ImageType.IconSkipNext,
                FeatureResources.GeneralCallRejectEndCall);
            TouchDiskMusicSwipeBackwardsViewModel = new(
                FeatureResources.ProductSupportDailyUseGestureSwipeBackwards,
                new GuardedRelayCommand(() =>
                    OpenSelectionSheet(GestureContext.Music,
                        GestureType.SwipeBackwards,
                        GetCurrentComponentForCurrentSide())),
                null, ImageType.IconSkipPrevious,
                FeatureResources.GeneralPrevious);
            TouchDiskCallsSwipeBackwardsViewModel = new CommandActionCellViewModel(
                FeatureResources.ProductSupportDailyUseGestureSwipeBackwards,
                new GuardedRelayCommand(() =>
                    OpenSelectionSheet(GestureContext.Call,
                        GestureType.SwipeBackwards,
                        GetCurrentComponentForCurrentSide())),
                null, ImageType.IconSkipPrevious,
                FeatureResources.GeneralCallRejectEndCall);
            TouchDiskMusicCoverViewModel = new(FeatureResources.GeneralCoverSurface,
                new GuardedRelayCommand(() =>
                    OpenSelectionSheet(GestureContext.Music,
                        GestureType.Cover,
                        GetCurrentComponentForCurrentSide())),
                null, ImageType.IconMute,
                FeatureResources.GeneralQuickListen);
            TouchDiskCallsCoverViewModel = new(FeatureResources.GeneralCoverSurface,
                new GuardedRelayCommand(() =>
                    OpenSelectionSheet(GestureContext.Call,
                        GestureType.Cover,
                        GetCurrentComponentForCurrentSide())),
                null, ImageType.IconMute,
                FeatureResources.GeneralQuickListen);
            // The incoming-call cells start with "-" as their info text and have no Cover entry,
            // so this group holds three cells against four in the media and call groups.
            TouchDiskIncomingCallSingleTapViewModel = new (FeatureResources.ProductSupportDailyUseGestureTap,
                                                new GuardedRelayCommand(() =>
                                                                            OpenSelectionSheet(
                                                                                GestureContext.IncomingCall,
                                                                                GestureType.Tap,
                                                                                GetCurrentComponentForCurrentSide())),
                                                null, ImageType.IconTap, "-");
            TouchDiskIncomingCallSwipeForwardViewModel = new (FeatureResources.ProductSupportDailyUseGestureSwipeForward,
                new GuardedRelayCommand(() =>
                    OpenSelectionSheet(GestureContext.IncomingCall,
                        GestureType.SwipeForward,
                        GetCurrentComponentForCurrentSide())),
                null, ImageType.IconSkipNext, "-");
            TouchDiskIncomingCallSwipeBackwardsViewModel = new (
                FeatureResources.ProductSupportDailyUseGestureSwipeBackwards,
                new GuardedRelayCommand(() =>
                    OpenSelectionSheet(GestureContext.IncomingCall,
                        GestureType.SwipeBackwards,
                        GetCurrentComponentForCurrentSide())),
                null, ImageType.IconSkipPrevious, "-");
            // Its toggled command receives the switch view model. ToggleTouchEnabledGestures reads
            // its Value as the new "touch disabled" state and writes the opposite to the device.
            TouchDiskDisableTouchViewModel = new (FeatureResources.GeneralDisableTouchAll,
                                   true, FeatureResources.GeneralDisableTouchAllDescription)
                                   {
                                       ToggledCommand = new RelayCommand<SwitchActionCellViewModel>(vm => ToggleTouchEnabledGestures(vm))
                                   };
            // The wheel has one rotate mapping for media and calls alike, hence
            // GestureContext.Both, and uses a plain RelayCommand where the other customisable
            // cells use GuardedRelayCommand.
            WheelRotateViewModel = new(FeatureResources.GeneralRotate,
                                       new RelayCommand(() =>
                                                            OpenSelectionSheet(GestureContext.Both,
                                                                GestureType.WheelRotate,
                                                                GetCurrentComponentForCurrentSide())),
                                       null, ImageType.IconRotate, string.Empty);
            // The button cells start disabled. OnDerivedLoadAsync enables them only when a gesture
            // config exists and the software update flag is false.
            ButtonMusicSinglePressViewModel = new(FeatureResources.ProductControlMultiButtonSinglePress,
                                                  new GuardedRelayCommand(() =>
                                                                              OpenSelectionSheet(GestureContext.Music, GestureType.Press,
                                                                                  GetCurrentComponentForCurrentSide())),
                                                  null,
                                                  ImageType.IconTap,
                                                  string.Empty)
                                                  {
                                                      IsEnabled = false
                                                  };
            ButtonMusicDoublePressViewModel = new(FeatureResources.ProductSupportGoogleVoiceAssistantStopGesture,
                                                  new GuardedRelayCommand(() =>
                                                                              OpenSelectionSheet(GestureContext.Music, GestureType.DoublePress,
                                                                                  GetCurrentComponentForCurrentSide())),
                                                  null,
                                                  ImageType.IconGoogleVoiceAssistant,
                                                  string.Empty)
                                                  {
                                                      IsEnabled = false
                                                  };
            ButtonCallsSinglePressViewModel = new(FeatureResources.ProductControlMultiButtonSinglePress,
                                                  new GuardedRelayCommand(() =>
                                                                              OpenSelectionSheet(GestureContext.Call, GestureType.Press,
                                                                                  GetCurrentComponentForCurrentSide())),
                                                  null,
                                                  ImageType.IconTap,
                                                  string.Empty)
                                                  {
                                                      IsEnabled = false
                                                  };
            // The four non-customisable cells have no command and stay disabled; they only list
            // fixed button behaviours with their results.
            ButtonNonCustomisableSinglePressVM = new(FeatureResources.ProductControlMultiButtonSinglePressWhenOff,
                                                     null,
                                                     null,
                                                     ImageType.IconTap,
                                                     FeatureResources.GeneralPowerOn)
                                                     {
                                                         IsEnabled = false
                                                     };
            // The second-placeholder text is formatted with 1.5 here and with 5 in the next cell,
            // giving the durations shown for the two long presses.
            ButtonNonCustomisableLongPress15SecsVM = new(FeatureResources.IntroductionSheetLongPress,
                                                         FeatureResources.GeneralSecondPlaceholder.SafeFormat(1.5),
                                                         null,
                                                         ImageType.IconTap,
                                                         FeatureResources.GeneralPowerOff)
                                                         {
                                                             IsEnabled = false
                                                         };
            ButtonNonCustomisableLongPress5SecsVM = new(FeatureResources.IntroductionSheetLongPress,
                                                        FeatureResources.GeneralSecondPlaceholder.SafeFormat(5),
                                                        null,
                                                        ImageType.IconLongPress,
                                                        FeatureResources.PageTitleBluetoothPairing)
                                                        {
                                                            IsEnabled = false
                                                        };
            ButtonNonCustomisableVeryLongPressVM = new(FeatureResources.GeneralPressLongVery,
                                                       FeatureResources.GeneralTenSecondsOnBothSides,
                                                       null,
                                                       ImageType.IconVeryLongPress,
                                                       FeatureResources.PageTitlsolleDexGuideFactoryReset)
                                                       {
                                                           IsEnabled = false
                                                       };
            // Starts empty and hidden. ShowUpdateNotification fills in its content and sets its
            // visibility whenever RequiresSoftwareUpdate is assigned.
            _requiresUpdateNotificationVM = new AppDialogViewModel(string.Empty, true)
            {
                IsVisible = false
            };
            // The view passes the id string as the command parameter, and it must equal the text
            // of LeftSideId/RightSideId or WheelId/TouchDiscId/ButtonId for the comparisons in
            // this class to match.
            ChangeSideCommand = new Microsoft.Maui.Controls.Command<string>(ChangeSide);
            ChangeCustomisationElementCommand = new Microsoft.Maui.Controls.Command<string>(ChangeCustomisationElement);
            // These groups are the bound sections of the page. EnableAll and DisableAll walk only
            // the media, call and incoming-call touch groups, so the wheel, button and
            // disable-touch cells are never changed by them.
            MusicTouchControls =
                new GroupObservableCollection<CommandActionCellViewModel>(FeatureResources.GeneralMedia,
                    new List<CommandActionCellViewModel>
                    {
                        TouchDiskMusicSingleTapViewModel,
                        TouchDiskMusicSwipeForwardViewModel,
                        TouchDiskMusicSwipeBackwardsViewModel,
                        TouchDiskMusicCoverViewModel
                    });
            CallTouchControls = new GroupObservableCollection<CommandActionCellViewModel>(FeatureResources.GeneralCalls,
                new List<CommandActionCellViewModel>
                {
                    TouchDiskCallsSingleTapViewModel,
                    TouchDiskCallsSwipeForwardViewModel,
                    TouchDiskCallsSwipeBackwardsViewModel,
                    TouchDiskCallsCoverViewModel
                });
            IncomingCallTouchControls = new GroupObservableCollection<CommandActionCellViewModel>(FeatureResources.TutorialStepIncomingCall,
                new List<CommandActionCellViewModel>
                {
                    TouchDiskIncomingCallSingleTapViewModel,
                    TouchDiskIncomingCallSwipeForwardViewModel,
                    TouchDiskIncomingCallSwipeBackwardsViewModel
                });
            DisableTouchControls = new GroupObservableCollection<SwitchWithDescriptionActionCellViewModel>(FeatureResources.GeneralDisableTouch,
                new List<SwitchWithDescriptionActionCellViewModel>
                {
                    TouchDiskDisableTouchViewModel
                });
            WheelControls = new GroupObservableCollection<ActionCellBaseViewModel>(FeatureResources.GeneralMediaAndCalls,
                new List<ActionCellBaseViewModel>
                {
                    WheelRotateViewModel
                });
            ButtonMediaControls = new GroupObservableCollection<CommandActionCellViewModel>(FeatureResources.GeneralMedia,
                new List<CommandActionCellViewModel>
                {
                    ButtonMusicSinglePressViewModel,
                    ButtonMusicDoublePressViewModel
                });
            ButtonCallControls = new GroupObservableCollection<CommandActionCellViewModel>(FeatureResources.GeneralCalls,
                new List<CommandActionCellViewModel>
                {
                    ButtonCallsSinglePressViewModel
                });
            ButtonNonCustomisableControls = new GroupObservableCollection<InfoActionCellViewModel>(FeatureResources.GeneralNonCustomisable,
                new List<InfoActionCellViewModel>
                {
                    ButtonNonCustomisableSinglePressVM,
                    ButtonNonCustomisableLongPress15SecsVM,
                    ButtonNonCustomisableLongPress5SecsVM,
                    ButtonNonCustomisableVeryLongPressVM
                });
            // Initial state is the left side and the touch disc, which matches the touch helper
            // chosen as _currentHandler and the H62 image set in OnViewInitializedAsync.
            _currentSide = LeftSideId;
            _currentCustomisationElement = TouchDiscId;
            MusicTouchDiskDescriptionText = FeatureResources.GeneralQuickListenDescriptionMusic;
            CallsTouchDiskDescriptionText = FeatureResources.GeneralQuickListenDescriptionCall;
            // The only navigation item opens the reset confirmation sheet, which does nothing when
            // no gesture config manager was found.
            RightNavigationItems = new List<NavigationItem>
            {
                new NavigationItem(FeatureResources.ItemReset, new GuardedRelayCommand(OpenResetCommandSheet))
            };
        }
        /// <summary>
        /// Written through Set so bindings see the change; _currentSide, by contrast, has no
        /// bindable property.
        /// </summary>
        public string CurrentCustomisationElement
        {
            get => _currentCustomisationElement;
            set => Set(ref _currentCustomisationElement, value);
        }
        public CustomImageViewModel ImageViewModel { get; private set; }
        /// <summary>
        /// These ids are localized resource strings, so every side and element comparison is
        /// against the text of the current language, not a fixed key.
        /// </summary>
        public string LeftSideId => FeatureResources.GeneralLeftSide;
        public string RightSideId => FeatureResources.GeneralRightSide;
        public string WheelId => FeatureResources.WheelComponentText;
        public string TouchDiscId => FeatureResources.TouchDiscComponentText;
        public string ButtonId => FeatureResources.ButtonComponentText;
        public string MusicTouchDiskDescriptionText { get; private set; }
        public string CallsTouchDiskDescriptionText { get; private set; }
        public ProductInfo ProductInfo => Product?.ProductInfo;
        public Microsoft.Maui.Controls.Command<string> ChangeSideCommand { get; }
        public Microsoft.Maui.Controls.Command<string> ChangeCustomisationElementCommand { get; }
        public GroupObservableCollection<CommandActionCellViewModel> MusicTouchControls { get; private set; }
        public GroupObservableCollection<CommandActionCellViewModel> CallTouchControls { get; private set; }
        public GroupObservableCollection<CommandActionCellViewModel> IncomingCallTouchControls { get; private set; }
        public GroupObservableCollection<SwitchWithDescriptionActionCellViewModel> DisableTouchControls { get; private set; }
        public GroupObservableCollection<ActionCellBaseViewModel> WheelControls { get; private set; }
        public GroupObservableCollection<CommandActionCellViewModel> ButtonMediaControls { get; private set; }
        public GroupObservableCollection<CommandActionCellViewModel> ButtonCallControls { get; private set; }
        public GroupObservableCollection<InfoActionCellViewModel> ButtonNonCustomisableControls { get; private set; }
        public AppDialogViewModel RequiresUpdateNotificationVM
        {
            get => _requiresUpdateNotificationVM;
            set => Set(ref _requiresUpdateNotificationVM, value);
        }
        /// <summary>
        /// The setter calls ShowUpdateNotification on every assignment, even with an unchanged
        /// value, so the banner content is rebuilt and its visibility reapplied each time.
        /// </summary>
        public bool RequiresSoftwareUpdate
        {
            get => _requiresSoftwareUpdate;
            set
            {
                // Set runs first so the field already holds the new value when the banner is
                // configured.
                Set(ref _requiresSoftwareUpdate, value);
                ShowUpdateNotification(value);
            }
        }
        private CommandActionCellViewModel TouchDiskMusicSingleTapViewModel { get; }
        private CommandActionCellViewModel TouchDiskCallsSingleTapViewModel { get; }
        private CommandActionCellViewModel TouchDiskMusicSwipeForwardViewModel { get; }
        private CommandActionCellViewModel TouchDiskCallsSwipeForwardViewModel { get; }
        private CommandActionCellViewModel TouchDiskMusicSwipeBackwardsViewModel { get; }
        private CommandActionCellViewModel TouchDiskCallsSwipeBackwardsViewModel { get; }
        private CommandActionCellViewModel TouchDiskIncomingCallSingleTapViewModel { get; }
        private CommandActionCellViewModel TouchDiskIncomingCallSwipeForwardViewModel { get; }
        private CommandActionCellViewModel TouchDiskIncomingCallSwipeBackwardsViewModel { get; }
        private CommandActionCellViewModel TouchDiskMusicCoverViewModel { get; }
        private CommandActionCellViewModel TouchDiskCallsCoverViewModel { get; }
        private SwitchWithDescriptionActionCellViewModel TouchDiskDisableTouchViewModel { get; }
        private CommandActionCellViewModel WheelRotateViewModel { get; }
        private CommandActionCellViewModel ButtonMusicSinglePressViewModel { get; }
        private CommandActionCellViewModel ButtonMusicDoublePressViewModel { get; }
        private InfoActionCellViewModel ButtonNonCustomisableSinglePressVM { get; }
        private InfoActionCellViewModel ButtonNonCustomisableLongPress5SecsVM { get; }
        private InfoActionCellViewModel ButtonNonCustomisableLongPress15SecsVM { get; }
        private InfoActionCellViewModel ButtonNonCustomisableVeryLongPressVM { get; }
        private CommandActionCellViewModel ButtonCallsSinglePressViewModel { get; }
        /// <summary>
        /// Resolved in OnViewInitializedAsync and possibly null, which is why most accesses to it
        /// use null-conditional operators.
        /// </summary>
        private IProduct Product { get; set; }
        private IProductGestureConfigManager GestureConfigManager { get; set; }
        /// <summary>
        /// CurrentGestureArea and CurrentSide are the two inputs of ChangeProductImage. The area
        /// changes only in ChangeCustomisationElement and the side only inside GetCurrentSide.
        /// </summary>
        private GestureArea CurrentGestureArea { get; set; }
        private SideEnum CurrentSide { get; set; }
        private IAppServices AppServices => _appServices.Value;
        /// <summary>
        /// Resolves the product, creates the helpers and sets the starting image and update flags.
        /// OnDerivedLoadAsync and the cell commands use the helpers created here.
        /// </summary>
        protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            // A missing key yields an empty string, which the following check then receives
            // instead of null.
            var jabberId = parameters.GetOrDefaultValue(JabberIdKey, string.Empty);
            jabberId.ThrowIfParameterIsNullOrWhiteSpace(jabberId);
            // The product is looked up by JabberId in the product list; every later use allows for
            // it being null.
            Product = _productList.ResolveByJabberId(jabberId);
            _helper = new HeadsetControlsCustomisationHelper(ProductInfo);
            _wheelHelper= new WheelGestureCustomiserHelper();
            _touchHelper = new TouchGestureCustomiserHelper();
            _buttonHelper = new ButtonHeadsetCustomiserHelper();
            // The touch helper matches the initial element TouchDiscId set in the constructor.
            _currentHandler = _touchHelper;
            ImageViewModel.FadeWhenChangingProductImageType = true;
            ImageViewModel.ProductInfo = Product?.ProductInfo;
            ImageViewModel.ProductImageType = ProductImageType.H62;
            // An unknown version falls back to new Version(), i.e. 0.0, so HasZeroDayUpdate always
            // receives a value.
            var softwareVersion = Product?.ProductInfo?.ProductSoftwareVersion() ?? new Version();
            var portableAudioInfo = Product?.ProductType?.Capabilities.PortableAudioCapabilities;
            bool? requiresSoftwareUpdate = portableAudioInfo?.HasZeroDayUpdate(softwareVersion);
            // The flag is the negation of HasZeroDayUpdate's result, with no result counting as
            // false. Traced: true gives false; false gives true; missing capabilities give null,
            // then false, then true. Assigning through the property also configures the banner.
            RequiresSoftwareUpdate = !(requiresSoftwareUpdate ?? false);
            var supportsSoftwareUpdate = Product?.ProductInfo?.SupportsBackgroundUpdates();
            // Background updating is only used when the product reports support for it and is an
            // ISyrotecProduct. NavigateToUpdatePage chooses its target from this flag.
            _supportsBackgroundSoftwareUpdate = supportsSoftwareUpdate is true && Product is ISyrotecProduct;
            return base.OnViewInitializedAsync(parameters);
        }
        /// <summary>
        /// Fetches the mappings once and shares the same list with all three helpers before any
        /// cell is filled. Without a gesture config the touch cells are disabled, nothing is
        /// loaded, no reachability handler is added, and the button cells stay disabled from the
        /// constructor.
        /// </summary>
        protected override async Task OnDerivedLoadAsync()
        {
            if (Product?.GestureConfig is { } manager)
            {
                GestureConfigManager = manager;
                var gestureMappings = await manager.GetButtonMappingsAsync();
                _wheelHelper.Init(GestureConfigManager, gestureMappings);
                _touchHelper.Init(GestureConfigManager, gestureMappings);
                _buttonHelper.Init(GestureConfigManager, gestureMappings);
                // The message is built inside a lambda, so the join over all mappings runs only if
                // the logger evaluates it.
                _logger.Debug(() => "@--- MAPPING FROM PRODUCT ---" + Environment.NewLine + string.Join(Environment.NewLine, gestureMappings.Select(x => x.ToString())));
                // Subscribed only when a gesture config exists; OnDerivedUnloadAsync removes it
                // again.
                Product.IsReachableChanged += OnIsReachableChanged;
                // With the update flag true all three button cells stay disabled; with it false
                // they become tappable now that mappings are loaded.
                ButtonMusicSinglePressViewModel.IsEnabled = !_requiresSoftwareUpdate;
                ButtonMusicDoublePressViewModel.IsEnabled = !_requiresSoftwareUpdate;
                ButtonCallsSinglePressViewModel.IsEnabled = !_requiresSoftwareUpdate;
                // Fills every cell for the starting side; the touch part also reads the disabled
                // state from the device.
                LoadGesturesForSide(_currentSide);
            }
            else
            {
                DisableAll();
            }
        }
        protected override Task OnDerivedUnloadAsync()
        {
            if (Product != null)
            {
                // Runs whenever a product exists, including when OnDerivedLoadAsync never added
                // the handler because there was no gesture config.
                Product.IsReachableChanged -= OnIsReachableChanged;
            }
            return base.OnDerivedUnloadAsync();
        }
        /// <summary>
        /// When the product connects, the touch cells and the disable switch are enabled regardless
        /// of the switch's value; when it disconnects, both are disabled. Wheel and button cells
        /// are not changed here.
        /// </summary>
        private void OnIsReachableChanged(object sender, Core.Events.ProductEventArgs args)
        {
            if (args.Product.IsConnected)
            {
                EnableAll();
                TouchDiskDisableTouchViewModel.IsEnabled = true;
            }
            else
            {
                TouchDiskDisableTouchViewModel.IsEnabled = false;
                DisableAll();
            }
        }
        /// <summary>
        /// Prepares the mapping being edited, fetches the actions the gesture allows, builds a
        /// radio-list sheet from the current handler and shows it. The sheet's Done button
        /// continues in SetNewGestureMapAsync.
        /// </summary>
        private async void OpenSelectionSheet(GestureContext context, GestureType gesture, GestureComponent component)
        {
            // Disabled is only a placeholder action; SetNewGestureMapAsync replaces it with the
            // selected one before anything is sent to the device.
            _currentGesture = new GestureMapping(component, gesture, context, GestureAction.Disabled);
            var buttonContainer = new BaseButtonContainerViewModel();
            // Done is wired before the sheet exists; SetNewGestureMapAsync reaches the sheet later
            // through _currentlyOpenedSheetModel.
            buttonContainer.UseHeroButton(FeatureResources.GeneralDone, new GuardedRelayCommand(SetNewGestureMapAsync));
            // The loading scope covers only fetching the actions and building the model, and is
            // disposed before the sheet is displayed.
            using (PageLoader.CreateLoadingScope())
            {
                var actionsList = await _helper.GetAvailableActionsForGestureAsync(GestureConfigManager, context, component, gesture);
                // The title is the enum name of the gesture and the subtitle combines component
                // and context text, e.g. a left touch disc in the music context.
                _currentlyOpenedSheetModel = new RadioListSheetModel(gesture.ToString(),
                                                                     $"{component.ToText(false)}, {context.ToText()}",
                                                                     _currentHandler.GetSheetOptionModel(component, gesture, context, actionsList),
                                                                     buttonContainer,
                                                                     "", false, false);
            }
            await _sheetManager.DisplayRadioListSheetAsync(_currentlyOpenedSheetModel);
        }
        /// <summary>
        /// Returns null when there is no sheet, no radio group, no selection, or an id that
        /// Enum.TryParse cannot read as a GestureAction. The parse ignores case, so an id differing
        /// from an enum name only in letter case still matches.
        /// </summary>
        private GestureAction? GetSelectedGestureAction()
        {
            var selectedClue = _currentlyOpenedSheetModel?.RadioGroup?.GetSelected();
            if (selectedClue is null) return null;
            return Enum.TryParse(selectedClue.Id, true, out GestureAction action) ? action : null;
        }
        /// <summary>
        /// Applies the selected action to _currentGesture and sends it through the current handler.
        /// Without a parsable selection it only logs an error and nothing changes.
        /// </summary>
        private async void SetNewGestureMapAsync()
        {
            if (GetSelectedGestureAction() is { } action)
            {
                // WithAction returns the mapping that is kept, so component, gesture and context
                // stay as set when the sheet opened.
                _currentGesture = _currentGesture.WithAction(action);
            }
            else
            {
                _logger.Error("Error parsing selected action, value is null");
                return;
            }
            _logger.Debug(() => $"SelectedAction: {action}");
            // The action is already stored in _currentGesture at this point, but without a manager
            // nothing is sent, no reload happens and no analytics message is published.
            if(GestureConfigManager is null)
            {
                return;
            }
            // Uses the handler current at the moment Done is pressed, which is the one chosen by
            // ChangeCustomisationElement.
            HandleResult(await _currentHandler.SetGestureAsync(_currentGesture));
        }
        /// <summary>
        /// On success the cells for the current side are refilled from the helpers' Mappings; on
        /// failure a generic error notification is shown and the cells keep their previous texts.
        /// </summary>
        private void HandleResult(bool result)
        {
            if (result)
            {
                LoadGesturesForSide(_currentSide);
            }
            else
            {
                _notificationManager.ShowNotification(new NotificationMessage(FeatureResources.GeneralError, NotificationType.Error));
            }
            // Published for success and failure alike, carrying the attempted mapping and the
            // result.
            _messengerHub.Publish(CustomiseHeadsetGestureAnalyticsMessage.GestureChanged(ProductInfo, _currentGesture, result));
        }
        /// <summary>
        /// Maps the selected side and element to a component, e.g. the right side with WheelId
        /// gives RightWheel. An element matching none of the three ids throws
        /// ArgumentOutOfRangeException inside the tapped cell's command.
        /// </summary>
        private GestureComponent GetCurrentComponentForCurrentSide()
        {
            // GetCurrentSide also refreshes CurrentSide and the product image as a side effect.
            var actualSelectedSide = GetCurrentSide();
            return (actualSelectedSide, _currentCustomisationElement) switch
            {
                (SideEnum.Left, _) when _currentCustomisationElement == WheelId => GestureComponent.LeftWheel,
                (SideEnum.Left, _) when _currentCustomisationElement == TouchDiscId => GestureComponent.LeftTouchdisk,
                (SideEnum.Left, _) when _currentCustomisationElement == ButtonId => GestureComponent.LeftButton,
                (SideEnum.Right, _) when _currentCustomisationElement == WheelId => GestureComponent.RightWheel,
                (SideEnum.Right, _) when _currentCustomisationElement == TouchDiscId => GestureComponent.RightTouchdisk,
                (SideEnum.Right, _) when _currentCustomisationElement == ButtonId => GestureComponent.RightButton,
                _ => throw new ArgumentOutOfRangeException($"Value not supported: {_currentCustomisationElement} for side {actualSelectedSide}")
            };
        }
        /// <summary>
        /// ChangeProductImage here still reads the previous CurrentSide, because CurrentSide is
        /// only updated in GetCurrentSide. The image follows the new side once
        /// LoadTouchDiskGestureMappings calls GetCurrentSide, which it does only when a gesture
        /// config manager exists.
        /// </summary>
        private void ChangeSide(string side)
        {
            _currentSide = side;
            ChangeProductImage();
            LoadGesturesForSide(side);
        }
        /// <summary>
        /// Converts _currentSide to SideEnum, stores it in CurrentSide and redraws the product
        /// image. Any string other than LeftSideId yields Right.
        /// </summary>
        private SideEnum GetCurrentSide()
        {
            CurrentSide = _currentSide == LeftSideId
                              ? SideEnum.Left
                              : SideEnum.Right;
            ChangeProductImage();
            return _currentSide == LeftSideId
                       ? SideEnum.Left
                       : SideEnum.Right;
        }
        /// <summary>
        /// The touch load is async void, so the wheel and button loads run while it still awaits
        /// the disabled state from the device.
        /// </summary>
        private void LoadGesturesForSide(string currentSide)
        {
            LoadTouchDiskGestureMappings(currentSide);
            LoadWheelGestureMappings(currentSide);
            LoadButtonGestureMappings(currentSide);
        }
        /// <summary>
        /// Fills the eleven touch cells from the touch helper's Mappings, then reads whether touch
        /// is disabled on the device for the side and enables or disables the touch cells to match.
        /// </summary>
        private async void LoadTouchDiskGestureMappings(string side)
        {
            if(GestureConfigManager is null)
            {
                return;
            }
            var component = side == LeftSideId
                                ? GestureComponent.LeftTouchdisk
                                : GestureComponent.RightTouchdisk;
            // The query is deferred, so each GetActionAsString call enumerates the helper's
            // Mappings again.
            var filteredMappings = _touchHelper.Mappings.Where(x => x.Component == component);
            var musicMappings = filteredMappings.Where(x => x.Context == GestureContext.Music);
            // A gesture with no mapping for this component and context leaves the cell with an
            // empty info text.
            TouchDiskMusicSingleTapViewModel.InfoValue = GetActionAsString(musicMappings, GestureType.Tap);
            TouchDiskMusicSwipeForwardViewModel.InfoValue = GetActionAsString(musicMappings, GestureType.SwipeForward);
            TouchDiskMusicSwipeBackwardsViewModel.InfoValue = GetActionAsString(musicMappings, GestureType.SwipeBackwards);
            TouchDiskMusicCoverViewModel.InfoValue = GetActionAsString(musicMappings, GestureType.Cover);
            var callMappings = filteredMappings.Where(x => x.Context == GestureContext.Call);
            TouchDiskCallsSingleTapViewModel.InfoValue = GetActionAsString(callMappings, GestureType.Tap);
            TouchDiskCallsSwipeForwardViewModel.InfoValue = GetActionAsString(callMappings, GestureType.SwipeForward);
            TouchDiskCallsSwipeBackwardsViewModel.InfoValue = GetActionAsString(callMappings, GestureType.SwipeBackwards);
            TouchDiskCallsCoverViewModel.InfoValue = GetActionAsString(callMappings, GestureType.Cover);
            var incomingCallMappings = filteredMappings.Where(x => x.Context == GestureContext.IncomingCall);
            TouchDiskIncomingCallSingleTapViewModel.InfoValue = GetActionAsString(incomingCallMappings, GestureType.Tap);
            TouchDiskIncomingCallSwipeForwardViewModel.InfoValue = GetActionAsString(incomingCallMappings, GestureType.SwipeForward);
            TouchDiskIncomingCallSwipeBackwardsViewModel.InfoValue = GetActionAsString(incomingCallMappings, GestureType.SwipeBackwards);
            // The side comes from GetCurrentSide, i.e. _currentSide, not the side parameter;
            // LoadGesturesForSide is always given _currentSide, so the two agree.
            var isDisabled = await GestureConfigManager.IsTouchDiskGestureDisabledAsync(GetCurrentSide());
            // Setting the value without invoking changes keeps ToggleTouchEnabledGestures from
            // running and writing the state straight back to the device.
            TouchDiskDisableTouchViewModel.SetValueWithoutInvokingChanges(isDisabled);
            // A disabled touch disc greys out every touch cell, so its gestures cannot be edited
            // until touch is enabled again.
            if (isDisabled)
            {
                DisableAll();
            }
            else
            {
                EnableAll();
            }
        }
        /// <summary>
        /// Only the rotate gesture is shown for the wheel. Unlike the touch load, this does not
        /// check for a gesture config manager.
        /// </summary>
        private void LoadWheelGestureMappings(string side)
        {
            var component = side == LeftSideId
                                ? GestureComponent.LeftWheel
                                : GestureComponent.RightWheel;
            var wheelMappings = _wheelHelper.Mappings.Where(x => x.Component == component);
            WheelRotateViewModel.InfoValue = GetActionAsString(wheelMappings, GestureType.WheelRotate);
        }
        /// <summary>
        /// Shows single and double press for media and single press for calls, filtered to the
        /// button on the given side.
        /// </summary>
        private void LoadButtonGestureMappings(string side)
        {
            var component = side == LeftSideId
                                ? GestureComponent.LeftButton
                                : GestureComponent.RightButton;
            var filteredMappings = _buttonHelper.Mappings.Where(x => x.Component == component);
            var musicMappings = filteredMappings.Where(x => x.Context == GestureContext.Music);
            ButtonMusicSinglePressViewModel.InfoValue = GetActionAsString(musicMappings, GestureType.Press);
            ButtonMusicDoublePressViewModel.InfoValue = GetActionAsString(musicMappings, GestureType.DoublePress);
            var callMappings = filteredMappings.Where(x => x.Context == GestureContext.Call);
            ButtonCallsSinglePressViewModel.InfoValue = GetActionAsString(callMappings, GestureType.Press);
        }
        /// <summary>
        /// An unknown element still changes CurrentCustomisationElement while handler and gesture
        /// area keep their previous values.
        /// </summary>
        private void ChangeCustomisationElement(string element)
        {
            CurrentCustomisationElement = element;
            if(element == TouchDiscId)
            {
                _currentHandler = _touchHelper;
                CurrentGestureArea = GestureArea.Touchpad;
            }
            else if (element == WheelId)
            {
                _currentHandler = _wheelHelper;
                CurrentGestureArea = GestureArea.Wheel;
            }
            else if (element == ButtonId)
            {
                _currentHandler = _buttonHelper;
                CurrentGestureArea = GestureArea.Button;
            }
            // The image refreshes with the new area and the side last stored by GetCurrentSide.
            ChangeProductImage();
        }
        /// <summary>
        /// Picks the product image from side and area, e.g. right side with the wheel gives
        /// H62TouchWheelR. Any other combination gives Unknown.
        /// </summary>
        private void ChangeProductImage()
        {
            ImageViewModel.ProductImageType = (CurrentSide, CurrentGestureArea) switch
            {
                (SideEnum.Left, GestureArea.Touchpad) => ProductImageType.H62,
                (SideEnum.Left, GestureArea.Wheel) => ProductImageType.H62TouchWheel,
                (SideEnum.Left, GestureArea.Button) => ProductImageType.H62MultiButton,
                (SideEnum.Right, GestureArea.Touchpad) => ProductImageType.H62R,
                (SideEnum.Right, GestureArea.Wheel) => ProductImageType.H62TouchWheelR,
                (SideEnum.Right, GestureArea.Button) => ProductImageType.H62MultiButtonR,
                _ => ProductImageType.Unknown,
            };
        }
        /// <summary>
        /// Uses the first mapping for the gesture. When none exists it returns an empty string
        /// rather than a placeholder text.
        /// </summary>
        private string GetActionAsString(IEnumerable<GestureMapping> mappings, GestureType gesture)
        {
            var mapping = mappings.FirstOrDefault(x => x.Gesture == gesture);
            if (mapping is null) return string.Empty;
            return mapping.Action.ToText();
        }
        /// <summary>
        /// Writes the touch disc state for the current side to the device and, on success, enables
        /// or disables the touch cells to match the switch.
        /// </summary>
        private async void ToggleTouchEnabledGestures(SwitchActionCellViewModel vm)
        {
            if (GestureConfigManager is not null)
            {
                // Value true means "touch disabled", so the state sent is its opposite: switching
                // on sends false.
                var result = await GestureConfigManager.SetTouchDiskStateAsync(GetCurrentSide(), !vm.Value);
                if (result)
                {
                    // Same rule as in LoadTouchDiskGestureMappings: disabled touch greys out all
                    // touch cells.
                    if (vm.Value)
                    {
                        DisableAll();
                    }
                    else
                    {
                        EnableAll();
                    }
                    // The analytics message carries the switch value, i.e. true when touch was
                    // disabled.
                    _messengerHub.Publish(CustomiseHeadsetGestureAnalyticsMessage.ChangedDefaultAction(ProductInfo, "EnableOrDisableDiskTouches", vm.Value));
                }
                else
                {
                    // The switch keeps its new value after a failure, and the cells stay as they
                    // were.
                    _notificationManager.ShowNotification(new NotificationMessage(FeatureResources.GeneralError, NotificationType.Error));
                }
            }
        }
        /// <summary>
        /// Enables only the touch cells of the three touch groups; the disable switch is handled by
        /// its callers where needed.
        /// </summary>
        private void EnableAll()
        {
            MusicTouchControls.ForEach(x => x.IsEnabled = true);
            CallTouchControls.ForEach(x => x.IsEnabled = true);
            IncomingCallTouchControls.ForEach(x => x.IsEnabled = true);
        }
        /// <summary>
        /// Disables only the touch cells, leaving wheel, button and switch cells as they were.
        /// </summary>
        private void DisableAll()
        {
            MusicTouchControls.ForEach(x => x.IsEnabled = false);
            CallTouchControls.ForEach(x => x.IsEnabled = false);
            IncomingCallTouchControls.ForEach(x => x.IsEnabled = false);
        }

        /// <summary>
        /// Asks for confirmation, resets all mappings on the device, then fetches them again and
        /// reinitializes every helper so the cells show the defaults.
        /// </summary>
        private async void OpenResetCommandSheet()
        {
            if (GestureConfigManager is null)
            {
                return;
            }
            // The destructive button is the reset choice; the negative one cancels.
            var model = new BasicSelectionSheetModel
            {
                NegativeButtonText = FeatureResources.GeneralCancel,
                DestructiveButtonText = FeatureResources.GeneralResetAll,
                BodyText = FeatureResources.TroubleshootButtonFactoryResetHeadphoneGestures,
                Title = FeatureResources.GeneralResetAll
            };
            var response = await _sheetManager.DisplayBasicSelectionSheetAsync(model);
            // A null response from a dismissed sheet is treated like Cancel.
            if (response.GetValueOrDefault())
            {
                using (PageLoader.CreateLoadingScope())
                {
                    // The reset and the following refetch run inside the loading scope.
                    var successfullyReset = await GestureConfigManager.ResetMappingsAsync();
                    if (successfullyReset)
                    {
                        // Refetching after a reset and handing the list to all three helpers keeps
                        // their cached Mappings in line with the device before the side is
                        // reloaded.
                        var gestureMappings = await GestureConfigManager.GetButtonMappingsAsync();
                        _touchHelper.Init(GestureConfigManager, gestureMappings);
                        _wheelHelper.Init(GestureConfigManager, gestureMappings);
                        _buttonHelper.Init(GestureConfigManager, gestureMappings);
                        LoadGesturesForSide(_currentSide);
                    }
                    else
                    {
                        _notificationManager.ShowNotification(new NotificationMessage(FeatureResources.GeneralSomethingWentWrong,
                                                                                      NotificationType.Error));
                    }
                    // Published whether or not the reset succeeded, with the outcome as its value.
                    _messengerHub.Publish(CustomiseHeadsetGestureAnalyticsMessage.ChangedDefaultAction(ProductInfo,
                                                                                                       "ResetToDefaultGestureMapping",
                                                                                                       successfullyReset));
                }
            }
        }
        /// <summary>
        /// Rebuilds the banner content and a new Update command on every call; only IsVisible
        /// depends on the argument.
        /// </summary>
        private void ShowUpdateNotification(bool requiresUpdate)
        {
            RequiresUpdateNotificationVM.FeatureFontIcon = OneApp.Core.Models.FontImage.FontImageEnum.IconWarning;
            RequiresUpdateNotificationVM.Headline = FeatureResources.GeneralRequiresSoftwareUpdate;
            RequiresUpdateNotificationVM.DescriptionTextVM.Text = FeatureResources.UpdateToUseFeature
                .SafeFormat(Product?.FriendlyName ?? string.Empty);
            RequiresUpdateNotificationVM.HeroButtonViewModel.Text = FeatureResources.GeneralUpdate;
            RequiresUpdateNotificationVM.HeroButtonViewModel.Command = new RelayCommand(NavigateToUpdatePage);
            RequiresUpdateNotificationVM.BackgroundColour = RalvinexColors.ActionGrey;
            RequiresUpdateNotificationVM.IsVisible = requiresUpdate;
        }
        private void NavigateToUpdatePage()
        {
            // The background update page needs the current update state, which only an
            // ISyrotecProduct exposes. Otherwise the plain check page is opened by JabberId, which
            // may be null.
            if (_supportsBackgroundSoftwareUpdate && Product is ISyrotecProduct syrotecProduct)
            {
                AppServices.Navigation.NavigateToSoftwareUpdateView(syrotecProduct.ProductInfo?.JabberId,
                    syrotecProduct.SyrotecBackgroundSoftwareUpdate.CurrentUpdateState);
            }
            else
            {
                AppServices.Navigation.NavigateToCheckSoftwareUpdate(Product?.ProductInfo?.JabberId);
            }
        }
        /// <summary>
        /// Static, so one logger serves every instance; it is used for the mapping dump, the
        /// selected action and the parse error.
        /// </summary>
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(CustomiseHeadsetControlsViewModel));
    }
}
