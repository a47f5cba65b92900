/*
 * Shows a product's gesture-to-action mappings as a settings page with a Bluetooth and a Gaming
 * segment, each holding a left-side and a right-side list of tappable cells. After the view
 * initialises, the product is resolved from the navigation parameters and its button mappings and
 * slider action are read in the background, split by context into the two segments and grouped by
 * side into cell view models. Tapping a cell that offers several actions opens a radio-list sheet.
 * Its Done button writes the chosen action back to the product, then either reloads every mapping
 * or shows an error, and publishes an analytics message either way. Reachability events from the
 * product enable or disable every cell; the handler is attached on load and detached on unload.
 */
using System.Diagnostics.CodeAnalysis;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.ListItems;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Application.Factories;
using OneApp.Core.Enums;
using OneApp.Core.Events;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Gesture;
using OneApp.Core.Models.Product.HidCommands;
using OneApp.Core.Models.ThemeManager;
using OneApp.Core.Primitives;
using OneApp.Extensions;
using OneApp.Helpers;
using OneApp.Interfaces;
using OneApp.Layouts.Archettypes.Lists;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Layouts.Archetypes.Lists.Contracts;
using OneApp.Layouts.Parameters;
using OneApp.Logging;
using OneApp.PageModels;
using OneApp.ViewModels.Product;
using OneApp.ViewModels.Product.CustomiseGestures;
using OneApp.Core.ViewModels.Base;
using System.Reactive.Disposables;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Messaging.Analytics;
using OneApp.Utilities.Threading;
using OneApp.Strings;
using System.Linq;
using System.Windows.Input;
using OneApp.Views.Gestures;
namespace OneApp.PageModels.Products.Settings.CustomiseGestures
{
    public class CustomiseGesturesViewModel : ContentArchetypeViewModel
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(CustomiseGesturesViewModel));

        public const string JabberIdKey = nameof(CustomiseGesturesViewModel);

        /// <summary>
        /// Sets the display order of side groups in GetSections: Left sorts first and Right second,
        /// and any other section gets IndexOf -1, so it sorts before both.
        /// </summary>
        private static readonly List<SectionEnum> _sectionOrder = [SectionEnum.Left, SectionEnum.Right];
        private readonly IProductList _productList;
        private readonly Lazy<ISheetManager> _sheetManager;
        private readonly INotificationManager _notificationManager;
        private readonly ITinyMessengerHub _messengerHub;

        /// <summary>
        /// Compared against BluetoothId; any other value, GamingId included, selects the gaming
        /// lists. It starts as BluetoothId, so the Bluetooth lists show first.
        /// </summary>
        private string _currentSegmentId;
        private GroupListObservableCollection? _currentControlSegment;
        private ProductImageType _productImageType;

        /// <summary>
        /// Copy of the tapped mapping made when its sheet opens, updated with the chosen action on
        /// Done, and later sent with the analytics message.
        /// </summary>
        private GestureMapping? _currentGesture;

        /// <summary>
        /// Kept so that the Done handler can read which radio option is selected in the sheet that
        /// is currently open.
        /// </summary>
        private RadioListSheetModel? _currentlyOpenedSheetModel;

        public GroupObservableCollection<CommandActionCellViewModel> BluetoothLeftControls { get; }
        public GroupObservableCollection<CommandActionCellViewModel> BluetoothRightControls { get; }
        public GroupObservableCollection<CommandActionCellViewModel> GamingLeftControls { get; }
        public GroupObservableCollection<CommandActionCellViewModel> GamingRightControls { get; }

        /// <summary>
        /// Both segments' lists exist side by side, so switching segments only changes which
        /// instance is returned and does not reload anything.
        /// </summary>
        public GroupObservableCollection<CommandActionCellViewModel> CurrentLeftControls => _currentSegmentId == BluetoothId ? BluetoothLeftControls : GamingLeftControls;
        public GroupObservableCollection<CommandActionCellViewModel> CurrentRightControls => _currentSegmentId == BluetoothId ? BluetoothRightControls : GamingRightControls;

        public CustomiseGesturesViewModel(IProductList productList, Lazy<ISheetManager> sheetManager, INotificationManager notificationManager, ITinyMessengerHub messengerHub)
        {
            _productList = productList;
            _sheetManager = sheetManager;
            _notificationManager = notificationManager;
            _messengerHub = messengerHub;

            PageTitle = FeatureResources.ProductControlMultiButtonTitle;

            ChangeControlSegmentCommand = new Command<string>(ChangeControlSegment);

            // The four groups start empty; left and right headings are shared by both segments and
            // the items are filled in after loading.
            BluetoothLeftControls = new GroupObservableCollection<CommandActionCellViewModel>(FeatureResources.GeneralLeftSide, [], null);
            BluetoothRightControls = new GroupObservableCollection<CommandActionCellViewModel>(FeatureResources.GeneralRightSide, [], null);

            GamingLeftControls = new GroupObservableCollection<CommandActionCellViewModel>(FeatureResources.GeneralLeftSide, [], null);
            GamingRightControls = new GroupObservableCollection<CommandActionCellViewModel>(FeatureResources.GeneralRightSide, [], null);

            _currentSegmentId = BluetoothId;
        }

        public GroupListObservableCollection? GamingSegment { get; set; }

        public GroupListObservableCollection? BluetoothSegment { get; set; }

        /// <summary>
        /// Segment ids are localised resource strings, so ChangeControlSegment only matches when
        /// the view passes these same values.
        /// </summary>
        public string BluetoothId => FeatureResources.GeneralBluetooth;

        public string GamingId => FeatureResources.ProductSupportGamingTitle;

        public ProductInfo? ProductInfo => Product?.ProductInfo;

        public Command<string> ChangeControlSegmentCommand { get; }

        private IProduct? Product { get; set; }

        private IProductGestureConfigManager? GestureConfigManager { get; set; }

        protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            // A missing key falls back to an empty string, which the next check rejects, so
            // opening the page without a jabber id throws.
            var jabberId = parameters.GetOrDefaultValue(JabberIdKey, string.Empty);
            jabberId.ThrowIfParameterIsNullOrWhiteSpace(jabberId);
            Product = _productList.ResolveByJabberId(jabberId);

            // We should only load gestures in a component when
            // it is shown on screen to avoid stacking many unnecessary
            // calls to the product
            BackgroundTask.RunNonBlocking(LoadGesturesForControlSegmentAsync());
            // Loading is not awaited, so the base initialisation finishes before any mapping has
            // been read; an unresolved product leads loading into DisableAll.
            return base.OnViewInitializedAsync(parameters);
        }

        protected override Task OnDerivedLoadAsync()
        {
            if (Product is not null)
            {
                // Subscribing here is paired with unsubscribing in OnDerivedUnloadAsync so the
                // product does not keep calling a page that has gone away.
                Product.IsReachableChanged += OnIsReachableChanged;
            }
            return Task.CompletedTask;
        }

        private void ProcessGestureMappings(List<GestureMapping> mappings)
        {
            // For a product type matching neither branch below, only these two current-segment
            // lists are cleared and nothing is refilled.
            CurrentLeftControls.Clear();
            CurrentRightControls.Clear();

            // Process predefined controls
            var predefinedContextMappings = mappings.Where(m => m.Context != OneApp.Core.Models.Product.Gesture.GestureContext.Gaming && m.Context != OneApp.Core.Models.Product.Gesture.GestureContext.Bluetooth);
            var extendedContextMappings = mappings.Where(m => m.Context == OneApp.Core.Models.Product.Gesture.GestureContext.Gaming || m.Context == OneApp.Core.Models.Product.Gesture.GestureContext.Bluetooth);

            // Add Bluetooth and Gaming mapping if DH2
            if (Product?.ProductType == ProductTypeFactory.AllProducts.DH2)
            {
                ProcessBluetoothMappings(predefinedContextMappings);
                ProcessGamingMappings(extendedContextMappings);
            }
            else if (Product?.ProductType == ProductTypeFactory.AllProducts.DH2PS)
            {
                ProcessGamingMappings(extendedContextMappings);
                ProcessBluetoothMappings(predefinedContextMappings);
            }
        }

        private void ProcessBluetoothMappings(IEnumerable<GestureMapping> bluetoothMappings)
        {
            var gesturesWithSectionBluetooth = GetSections(bluetoothMappings);

            BluetoothLeftControls.Clear();
            BluetoothRightControls.Clear();

            foreach (var gestureWithSection in gesturesWithSectionBluetooth)
            {
                // Every section other than Left, Undefined included, goes into the right-hand
                // list; Undefined groups sort first, so their cells come before the Right ones.
                var controlCollection = gestureWithSection.SectionEnum == SectionEnum.Left ? BluetoothLeftControls : BluetoothRightControls;

                foreach (var item in gestureWithSection.Items)
                {
                    var commandActionCell = CreateCommandActionCell(item);
                    controlCollection.Add(commandActionCell);
                }
            }
        }

        private void ProcessGamingMappings(IEnumerable<GestureMapping> gamingMappings)
        {
            // Same grouping as the Bluetooth case, but the result goes to the gaming lists; each
            // call clears and rebuilds its own pair of lists.
            var gesturesWithSectionGaming = GetSections(gamingMappings);

            GamingLeftControls.Clear();
            GamingRightControls.Clear();

            foreach (var gestureWithSection in gesturesWithSectionGaming)
            {
                var controlCollection = gestureWithSection.SectionEnum == SectionEnum.Left ? GamingLeftControls : GamingRightControls;

                foreach (var item in gestureWithSection.Items)
                {
                    var commandActionCell = CreateCommandActionCell(item);
                    controlCollection.Add(commandActionCell);
                }
            }
        }

        private CommandActionCellViewModel CreateCommandActionCell(GestureItemViewModel item)
        {
            var title = item.Title;
            var subtitle = item.Value;
            var accessory = item.HasMultipleAvailableActions? FontImageEnum.CaretRight : FontImageEnum.Info; // Disable caret right and add a infor dot instead 
            var iconType = item.Icon;
            // The command captures the item, so a tap reopens the sheet for that exact mapping;
            // items with a single action get the info accessory and the sheet method returns early
            // for them.
            return new CommandActionCellViewModel(
                title,
                new GuardedRelayCommand(() =>
                {
                    OpenSelectionSheet(item);
                }),
                null,
                iconType,
                subtitle,
                null,
                false,
                accessory,
                null,
                null,
                true
            );
        }

        protected override Task OnDerivedUnloadAsync()
        {
            if (Product is not null)
            {
                Product.IsReachableChanged -= OnIsReachableChanged;
            }

            return base.OnDerivedUnloadAsync();
        }

        private void OnIsReachableChanged(object? sender, ProductEventArgs? args)
        {
            // The state is read from args.Product rather than the sender; null arguments or a
            // missing product count as not connected and disable every cell.
            if (args?.Product?.IsConnected == true)
            {
                EnableAll();
            }
            else
            {
                DisableAll();
            }
        }

        private async void OpenSelectionSheet(GestureItemViewModel itemMapping)
        {
            // Without a resolved product the product type passed is null, and if no action list
            // comes back, no sheet is shown.
            var list = ActionMapper.ForProduct(Product?.ProductType)?.GetActions(itemMapping.Mapping);
            if (!itemMapping.HasMultipleAvailableActions || list is null)
            {
                return;
            }

            // A new mapping is built from the tapped one with near-tap detection set to None, so
            // the sheet works on a copy and the item's own mapping is left unchanged.
            _currentGesture = new(itemMapping.Mapping.Component, itemMapping.Mapping.Gesture, itemMapping.Mapping.Context, itemMapping.Mapping.Action, NearTapDetectionSetting.None);

            var buttonContainerViewModel = new BaseButtonContainerViewModel();
            buttonContainerViewModel.UseHeroButton(FeatureResources.GeneralDone, new GuardedRelayCommand(SetNewGestureMapAsync));

            var selectedAction = _currentGesture.Action;

            var radioButtonList = new RadioGroupViewModel("", null);
            foreach (var action in list)
            {
                var isSelected = selectedAction == action;
                var vm = new RadioActionCellViewModel(action.ToString(), action.ToText(), isSelected, action);

                radioButtonList.Add(vm);
            }

            // The sheet title is the gesture name and the subtitle joins the component and context
            // texts, e.g. "component, context".
            _currentlyOpenedSheetModel =
                new RadioListSheetModel(
                    itemMapping.Mapping.Gesture.ToString(),
                    $"{itemMapping.Mapping.Component.ToText(false)}, {itemMapping.Mapping.Context.ToText()}",
                    radioButtonList,
                    buttonContainerViewModel);

            await _sheetManager.Value.DisplayRadioListSheetAsync(_currentlyOpenedSheetModel);
        }

        private GestureAction? GetSelectedGestureAction()
        {
            var selected = _currentlyOpenedSheetModel?.RadioGroup?.GetSelected();

            if (selected is null)
            {
                return null;
            }

            // Parsing ignores case and reverses the action.ToString() ids set in
            // OpenSelectionSheet; an id that does not parse is treated as no selection.
            if (!Enum.TryParse<GestureAction>(selected.Id, true, out var selectedGestureAction))
            {
                return null;
            }

            return selectedGestureAction;
        }

        [SuppressMessage("Usage", "VSTHRD100", Justification = "Just relay, no exception should ever occur.")]
        private async void SetNewGestureMapAsync()
        {
            // With no selection the method only logs and returns, so no notification and no
            // analytics message are produced.
            if (GetSelectedGestureAction() is { } selectedGestureAction)
            {
                _currentGesture = _currentGesture!.WithAction(selectedGestureAction);
            }
            else
            {
                _logger.Info($"Error parsing selected action, value is null");
                return;
            }

            _logger.Info($"SelectedAction: {selectedGestureAction}");

            // GestureConfigManager is only set once loading has found the product's gesture API,
            // so a Done press before that point is silently ignored.
            if (GestureConfigManager == null) return;

            try
            {
                // Check if we are setting slider action
                if (_currentGesture.Component == GestureComponent.Slider)
                {
                    // Slider actions are written through their own API, matching how loading reads
                    // them separately and remaps them; the selection is read from the sheet again
                    // to get the value.
                    if (Product is not null)
                    {
                        await Product.GestureConfig.SetSliderActionAsync(GetSelectedGestureAction());
                    }
                }
                else
                {
                    if (Product is not null)
                    {
                        await Product.GestureConfig.SetButtonMappingAsync(_currentGesture!);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                HandleResult(false);
                return;
            }

            HandleResult(true);
        }

        private void HandleResult(bool result)
        {
            if (result)
            {
                // After a successful write, all mappings are read back from the product instead of
                // patching one cell, so the lists show what the product actually stored.
                BackgroundTask.RunNonBlocking(LoadGesturesForControlSegmentAsync());
            }
            else
            {
                _notificationManager.ShowNotification(new NotificationMessage(FeatureResources.GeneralError, NotificationType.Error));
            }

            // Sent for both outcomes with the updated mapping, so analytics record failed changes
            // as well as successful ones.
            _messengerHub.Publish(CustomiseHeadsetGestureAnalyticsMessage.GestureChanged(ProductInfo, _currentGesture, result));
        }

        private void ChangeControlSegment(string segmentId)
        {
            // Change notifications are raised only when the segment really changes, so selecting
            // the segment that is already shown does nothing.
            if (_currentSegmentId != segmentId)
            {
                _currentSegmentId = segmentId;
                RaisePropertyChanged(nameof(CurrentLeftControls));
                RaisePropertyChanged(nameof(CurrentRightControls));
            }
        }

        [SuppressMessage("Usage", "VSTHRD100", Justification = "Just relay, no exception should ever occur.")]
        private async Task LoadGesturesForControlSegmentAsync()
        {
            if (Product?.GestureConfig is { } api)
            {
                // Storing the API here is what lets SetNewGestureMapAsync write changes; until
                // this line runs, Done presses are ignored.
                GestureConfigManager = api;

                // The two reads run one after the other; the slider value is needed below to
                // rewrite the mapping list.
                var mappings = await api.GetButtonMappingsAsync();
                var sliderAction = await api.GetSliderActionAsync();

                _logger.Info("@--- MAPPING FROM PRODUCT ---" +
                             Environment.NewLine +
                             string.Join(Environment.NewLine, mappings.Select(x => x.ToString()))
                );

                //Add slider action mapping if it is available
                if (sliderAction != GestureAction.None)
                {
                    // Sliders are handled differently in the product, so we have to remap it when we read the mappings.
                    mappings.RemoveAll(m => m is
                    {
                        Component: GestureComponent.Slider, 
                        Gesture: GestureType.Clicks,
                        Context: OneApp.Core.Models.Product.Gesture.GestureContext.Gaming
                    });
                    mappings.Add(new GestureMapping(GestureComponent.Slider, GestureType.Clicks, OneApp.Core.Models.Product.Gesture.GestureContext.Gaming, sliderAction, NearTapDetectionSetting.None));
                }

                ProcessGestureMappings(mappings);
            }
            else
            {
                // Without a gesture API only cells that already exist are disabled; on a first
                // load the lists are still empty.
                DisableAll();
            }

            // Runs on both branches so the view re-reads the segment and current-list properties
            // whether or not mappings were loaded.
            UpdateUISegments();
        }

        private void UpdateUISegments()
        {
            RaisePropertyChanged(nameof(BluetoothSegment));
            RaisePropertyChanged(nameof(GamingSegment));
            RaisePropertyChanged(nameof(CurrentLeftControls));
            RaisePropertyChanged(nameof(CurrentRightControls));
        }

        private void EnableAll()
        {
            BluetoothLeftControls.ForEach(x => x.IsEnabled = true);
            BluetoothRightControls.ForEach(x => x.IsEnabled = true);
            GamingLeftControls.ForEach(x => x.IsEnabled = true);
            GamingRightControls.ForEach(x => x.IsEnabled = true);
        }

        private void DisableAll()
        {
            BluetoothLeftControls.ForEach(x => x.IsEnabled = false);
            BluetoothRightControls.ForEach(x => x.IsEnabled = false);
            GamingLeftControls.ForEach(x => x.IsEnabled = false);
            GamingRightControls.ForEach(x => x.IsEnabled = false);
        }

        private List<GestureSectionItem> GetSections(IEnumerable<GestureMapping> mappings)
        {
            // DH2 is used when no product is resolved, so grouping still has an action table to
            // look items up in.
            var productType = Product?.ProductType ?? ProductTypeFactory.AllProducts.DH2;
            var gesturesWithSection = mappings
                .Select(m => ConvertToGestureItem(GetSection(m.Component), m, productType))
                .OfType<GestureItemViewModel>()
                .GroupBy(i => i.SectionEnum)
                .OrderBy(grp => _sectionOrder.IndexOf(grp.Key))
                .Select(grp => new GestureSectionItem(grp.Key, grp.ToList()))
                .ToList();
            return gesturesWithSection!;
        }

        private GestureItemViewModel? ConvertToGestureItem(SectionEnum sectionEnum, GestureMapping mapping, ProductType productType)
        {
            var availableGestures = ActionMapper.ForProduct(productType)?.GetActions(mapping);
            // An action list that is empty or missing means nothing can be chosen, so the mapping
            // is left out instead of shown as a cell with no choices.
            return availableGestures is not null && availableGestures.Any()
                ? new GestureItemViewModel(sectionEnum, mapping, availableGestures, this.Product)
                : null;
        }

        private SectionEnum GetSection(GestureComponent buttonComponent)
        {
            // Only the slider and the left and right buttons have a side; any other component gets
            // Undefined, which the Process methods place in the right-hand list.
            return buttonComponent switch
            {
                GestureComponent.Slider => SectionEnum.Left, // We are considering slider as left side
                GestureComponent.LeftButton => SectionEnum.Left,
                GestureComponent.RightButton => SectionEnum.Right,
                _ => SectionEnum.Undefined
            };
        }
    }
}
