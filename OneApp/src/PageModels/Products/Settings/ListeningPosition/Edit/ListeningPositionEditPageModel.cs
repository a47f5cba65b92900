/*
 * Drives the page for editing one listening position on a product, from navigation parameters that
 * carry a serial number and a listening position id. OnViewInitializedAsync resolves the product,
 * loads the listening position and its raw speaker group, and fills the name entry and the preset
 * value. It then builds the grouped list of cells. The cells either navigate to sub-editors or
 * write changes straight back through the product's ListeningPosition and SpeakerGroup services.
 * _listeningPosition, _speakerGroup and _preset are shared by every handler, so handlers that
 * touch the device check them for null and do nothing until initialization has set them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using OneApp.Application.Providers.ProductSetup;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.FormField;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Controls.ViewModels.Snackbars;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes;
using OneApp.Utilities.Threading;

namespace OneApp.PageModels.Products.Settings.ListeningPosition.Edit
{
    internal class ListeningPositionEditPageModel : ListArchetypeViewModel
    {
        public const string SerialNumberParameterKey = "SerialNumberParameterKey";
        public const string ListeningPositionIdParameterKey = "ListeningPositionIdParameterKey";

        private readonly IProductList _productList;
        private readonly INavigationService _navigationService;
        private bool _internalSpeakersActive;
        /// <summary>
        /// Each entry pairs a role with a count, as produced by
        /// SpeakerGroup.GetExternalSpeakerList.
        /// </summary>
        private List<Tuple<SpeakerGroupRoleType, int>> _externalSpeakers = new List<Tuple<SpeakerGroupRoleType, int>>();
        private IProduct _product;
        private ListeningPositionInfo _listeningPosition;
        private SpeakerGroup _speakerGroup;
        private SwitchActionCellViewModel _defaultLPSwitch;
        private readonly Lazy<ISheetManager> _sheetManager;
        private readonly Lazy<ISnackbarManager> _snackbarManager;
        private readonly Lazy<IDialogManager> _dialogManager;
        private readonly Lazy<IProductSetupInitializer> _productSetupInitializer;
        private readonly Lazy<ITinyMessengerHub> _tinyMessengerHub;
        /// <summary>
        /// Kept as a field so that OpenPresetSheet can refresh its InfoValue after a save.
        /// </summary>
        private CommandActionCellViewModel _presetCell;
        /// <summary>
        /// The preset currently stored on the device; it is shown in the cell and preselected in
        /// the sheet.
        /// </summary>
        private int _preset;
        /// <summary>
        /// Set only by NavigateToRoles and consumed once by OnDerivedLoadAsync.
        /// </summary>
        private bool _isFromRolePage;

        public ListeningPositionEditPageModel(
            IProductList productList,
            INavigationService navigationService,
            Lazy<ISheetManager> sheetManager,
            Lazy<ISnackbarManager> snackbarManager,
            Lazy<IDialogManager> dialogManager,
            Lazy<IProductSetupInitializer> productSetupInitializer,
            Lazy<ITinyMessengerHub> tinyMessengerHub)
        {
            _productList = productList;
            _navigationService = navigationService;
            _sheetManager = sheetManager;
            _snackbarManager = snackbarManager;
            _dialogManager = dialogManager;
            _productSetupInitializer = productSetupInitializer;
            _tinyMessengerHub = tinyMessengerHub;
            FooterViewModel.UseContainer = true;
            ListArchetypeType = ListArchetypeTypesEnum.InputFieldList;
            PageTitle = Strings.FeatureResources.EditListeningPosition;

            // The switch is created once and reused in the list; its value is filled in later by
            // GetActiveStateTriggerAsync.
            _defaultLPSwitch = new SwitchActionCellViewModel(Strings.FeatureResources.MakeDefaultPosition)
            {
                ToggledCommand = new RelayCommand<SwitchActionCellViewModel>(SetActiveStateTriggerAsync),
            };

            _presetCell = new CommandActionCellViewModel(
                title: Strings.FeatureResources.SetPresetIDNumber,
                command: new Command(OpenPresetSheet),
                rightImage: ImageType.Arrow_Right_Icon,
                isChevronVisible: true);

            // The name is saved only when the entry's return command fires, not on every
            // keystroke.
            NameEntry = new EntryInputViewModel()
            {
                ReturnCommand = new Command(UpdateName),
            };
        }

        public List<Tuple<SpeakerGroupRoleType, int>> ExternalSpeakers
        {
            get => _externalSpeakers;
            set => Set(ref _externalSpeakers, value);
        }

        public bool InternalSpeakersActive
        {
            get => _internalSpeakersActive;
            set => Set(ref _internalSpeakersActive, value);
        }

        public IProduct Product
        {
            get => _product;
            set => Set(ref _product, value);
        }

        public EntryInputViewModel NameEntry { get; }

        public string NameString
        {
            get => Strings.FeatureResources.GeneralName;
        }

        /// <summary>
        /// On returning from the roles page, the speaker group is read again so that the
        /// internal-speaker flag and external-speaker list reflect role edits. The flag is cleared
        /// first, so later loads skip the extra device reads.
        /// </summary>
        protected override async Task OnDerivedLoadAsync()
        {
            if (_isFromRolePage)
            {
                _isFromRolePage = false;
                _speakerGroup = await _product.SpeakerGroup.GetRawSpeakerGroupAsync(_listeningPosition?.SpeakerGroupId);
                InternalSpeakersActive = _speakerGroup.HasActiveInternalSpeaker();
                ExternalSpeakers = _speakerGroup.GetExternalSpeakerList();
            }

            await base.OnDerivedLoadAsync();
        }

        [SuppressMessage("Maintainability", "CA1502", Justification = "Complexity will decrease when using base class for LP Editing")]
        protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            // An empty serial number is ignored, leaving Product unset, and every later step that
            // needs the product is then skipped.
            if (parameters.TryGetValue(SerialNumberParameterKey, out var serialNumber) && !string.IsNullOrEmpty(serialNumber))
            {
                Product = _productList.ResolveBySerialNumber(serialNumber);
            }

            // The id parameter is looked up as a scene id, and the speaker group is read by the
            // listening position's SpeakerGroupId, which may be null if no position was found.
            if (_product != null && parameters.TryGetValue(ListeningPositionIdParameterKey, out var sceneId))
            {
                _listeningPosition = await _product.ListeningPosition.GetListeningPositionBySceneAsync(sceneId);
                _speakerGroup = await _product.SpeakerGroup.GetRawSpeakerGroupAsync(_listeningPosition?.SpeakerGroupId);
            }

            if (_listeningPosition != null)
            {
                NameEntry.Value = _listeningPosition.Name;
            }

            if (_speakerGroup != null)
            {
                InternalSpeakersActive = _speakerGroup.HasActiveInternalSpeaker();
                ExternalSpeakers = _speakerGroup.GetExternalSpeakerList();
                // A missing preset on the device is treated as 0, the first entry of the preset
                // sheet.
                _preset = _speakerGroup.SpeakerPreset ?? 0;
                _presetCell.InfoValue = _preset.ToString();
            }

            var outputGroup = new GroupObservableCollection<ActionCellBaseViewModel>(Strings.FeatureResources.GeneralPosition)
            {
                new CommandActionCellViewModel(Strings.FeatureResources.GenericRoles, new Command(NavigateToRoles), ImageType.Arrow_Right_Icon, null, null, null, false, null, null, null, true),
                new CommandActionCellViewModel(Strings.FeatureResources.GeneralDistance, new Command(NavigateToDistance), ImageType.Arrow_Right_Icon, null, null, null, false, null, null, null, true),
                new CommandActionCellViewModel(Strings.FeatureResources.GeneralLevel, new Command(NavigateToLevel), ImageType.Arrow_Right_Icon, null, null, null, false, null, null, null, true),
                _defaultLPSwitch,
            };

            var advancedGroup = new GroupObservableCollection<ActionCellBaseViewModel>(Strings.FeatureResources.AdvancedLabel)
            {
                new CommandActionCellViewModel(Strings.FeatureResources.AdvancedListeningModeDynamicBassManagement, new Command(NavigateToBassManagement), ImageType.Arrow_Right_Icon, null, null, null, false, null, null, null, true),
                _presetCell,
            };

            // Room-sense cells appear only for products that support a listening-position
            // microphone.
            if (_product?.ProductType?.Capabilities.SetupCapabilities.SupportsListeningPositionMicrophone == true)
            {
                var softwareVersion = _product?.ProductInfo?.ProductSoftwareVersion();
                // Because && binds tighter than ||, the filter cell shows on software 2.5 or
                // later, or on 2.3.4 up to 2.5 only when the group already has a room compensation
                // id. For example, version 2.4 without an id shows no filter cell.
                if (softwareVersion >= new Version("2.3.4") && _speakerGroup?.RoomCompensationId != null || softwareVersion >= new Version("2.5"))
                {
                    // Inserting at index 1 puts the filter cell between bass management and the
                    // preset cell.
                    advancedGroup.Insert(1, new CommandActionCellViewModel(Strings.FeatureResources.RoomCompensationFilter, new Command(RoomCompensationFilter), ImageType.Arrow_Right_Icon, null, null, null, false, null, null, null, true));
                }

                // The rerun cell is appended, so it always comes last in the advanced group.
                advancedGroup.Add(new CommandActionCellViewModel(Strings.FeatureResources.RerunRoomSenseButtonText, new Command(RerunRoomSense), ImageType.Arrow_Right_Icon, null, null, null, false, null, null, null, true));
            }

            GroupedList = new GroupListObservableCollection<ActionCellBaseViewModel>
            {
                outputGroup,
                advancedGroup,
            };

            FooterViewModel.UseSecondaryButton(Strings.FeatureResources.CreateDuplicate, new Command(Duplicate));

            // The switch state comes from the device without blocking page initialization; the
            // switch updates when the query completes.
            BackgroundTask.RunNonBlocking(GetActiveStateTriggerAsync());

            await base.OnViewInitializedAsync(parameters);
        }

        private async Task GetActiveStateTriggerAsync()
        {
            var lpId = _listeningPosition?.Id;
            if (lpId != null && _product != null)
            {
                _defaultLPSwitch.Value = await _product.ListeningPosition.IsListeningPositionInActiveStateTriggerAsync(lpId);
            }
        }

        /// <summary>
        /// The toggled switch passes itself as the parameter, so its Value is already the new state
        /// that is written.
        /// </summary>
        private async void SetActiveStateTriggerAsync(SwitchActionCellViewModel? switchCell)
        {
            if (_product != null && _listeningPosition != null && switchCell != null)
            {
                await _product.ListeningPosition.SetActiveStateTriggerAsync(_listeningPosition.Id, switchCell.Value);
            }
        }

        private void UpdateName()
        {
            if (!string.IsNullOrEmpty(NameEntry.Value) && _product != null && _listeningPosition != null)
            {
                _product?.ListeningPosition.UpdateListeningPositionNameAsync(_listeningPosition.Id, NameEntry.Value);
            }
        }

        /// <summary>
        /// Duplicates the position on the device, then activates the copy and opens a fresh edit
        /// page for it. A null or empty id from the device means failure and shows a dialog
        /// instead.
        /// </summary>
        private async void Duplicate()
        {
            if (_product == null || _listeningPosition == null)
            {
                return;
            }

            var id = await _product.ListeningPosition.DuplicateListeningPositionAsync(_listeningPosition.Id);

            if (!string.IsNullOrEmpty(id))
            {
                var listeningPosition = await _product.ListeningPosition.GetListeningPositionBySceneAsync(id);
                // The analytics message is published once the device returns an id, even if the
                // copy cannot be read back below.
                _tinyMessengerHub.Value.Publish(ListeningPositionAnalyticsMessage.DuplicateListeningPosition());

                if (listeningPosition != null)
                {
                    await _product.ListeningPosition.ActivateListeningPositionAsync(listeningPosition.Id);
                    // Navigation uses the copy's id, so the new page edits the duplicate rather
                    // than this position.
                    _navigationService.NavigateToListeningPositionEdit(_product.ProductInfo.Serial, listeningPosition.Id, true);
                    var snackbarModel = new AppSnackbarViewModel(Strings.FeatureResources.ListeningPositionDuplicated)
                    {
                        FeatureFontIcon = FontImageEnum.Duplicate,
                    };
                    await _snackbarManager.Value.DisplaySnackbarAsync(snackbarModel);
                }
                else
                {
                    _logger.Warn("Listening position is duplicated, but can't find listening position.");
                }
            }
            else
            {
                var dialogViewmodel = new OneApp.Controls.ViewModels.Dialogs.AppDialogViewModel(Strings.FeatureResources.ListeningPositionDuplicateFailedTitle)
                {
                    DescriptionTextVM =
                    {
                        Text = Strings.FeatureResources.ListeningPositionDuplicateFailedDescription,
                    },
                };
                // The dialog is not awaited, so the warning is logged right away.
                BackgroundTask.RunNonBlocking(_dialogManager.Value.DisplayAlertNofiticationAsDialogAsync(dialogViewmodel));
                _logger.Warn("Could not duplicate listening position");
            }
        }

        private void RoomCompensationFilter()
        {
            _navigationService.NavigateToListeningPositionRoomCompensation(_product.ProductInfo.JabberId, _speakerGroup.Id);
        }

        /// <summary>
        /// Asks for confirmation in a sheet before starting the room-sense rerun for this
        /// position's speaker group.
        /// </summary>
        private async void RerunRoomSense()
        {
            if (_listeningPosition != null)
            {
                var model = new BasicSelectionSheetModel
                {
                    Title = Strings.FeatureResources.RoomSense,
                    BodyText = Strings.FeatureResources.RerunRoomSenseDescription,
                    PositiveButtonText = Strings.FeatureResources.RerunRoomSenseButtonText,
                };
                var result = await _sheetManager.Value.DisplayBasicSelectionSheetAsync(model);
                // The result is nullable, so a dismissed sheet (null) is treated like a cancel.
                if (result == true)
                {
                    await _productSetupInitializer.Value.InitializeListeningPositionRerunRoomSenseAsync(_product, _listeningPosition.SpeakerGroupId, _listeningPosition.Id);
                }
            }
        }

        private void NavigateToRoles()
        {
            // The flag makes the next OnDerivedLoadAsync reload the speaker group after the roles
            // page returns.
            _isFromRolePage = true;
            _navigationService.NavigateToListeningPositionRoleEdit(_product?.ProductInfo?.Serial, _speakerGroup?.Id);
        }

        private void NavigateToDistance()
        {
            _navigationService.NavigateToListeningPositionDistanceEdit(_product?.ProductInfo?.Serial, _speakerGroup?.Id);
        }

        private void NavigateToLevel()
        {
            _navigationService.NavigateToListeningPositionLevelEdit(_product?.ProductInfo?.Serial, _speakerGroup?.Id);
        }

        private async void NavigateToBassManagement()
        {
            _navigationService.NavigateToListeningPositionBassManagementEdit(_product?.ProductInfo?.Serial, _speakerGroup?.Id);
        }

        private async void OpenPresetSheet()
        {
            // Presets 0 to 20 are offered as strings, because the select-list sheet works on
            // strings and returns the chosen string.
            var presetList = new List<int>() { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20 };
            var currentPreset = _preset.ToString();

            var stringList = new List<string>();
            foreach (var presetValue in presetList)
            {
                stringList.Add(presetValue.ToString());
            }

            var result = await _sheetManager.Value.DisplaySelectListAsync(Strings.FeatureResources.GeneralSelectPreset, stringList, currentPreset, true, null, null, false);
            // A cancelled sheet yields no parseable result, so nothing is saved. For example,
            // picking "7" sets SpeakerPreset to 7 and writes the whole raw speaker group back.
            if (_speakerGroup != null && _product != null && int.TryParse(result, out var preset))
            {
                _speakerGroup.SpeakerPreset = preset;
                var saveResult = await _product.SpeakerGroup.SetRawSpeakerGroupAsync(_speakerGroup);
                // _preset and the cell change only after the device accepts the save, so the
                // displayed value stays at the last saved preset.
                if (saveResult)
                {
                    _preset = preset;
                    _presetCell.InfoValue = preset.ToString();
                }
                else
                {
                    _logger.Error("Could not save preset! value: " + preset.ToString());
                }
            }
        }
    }
}
