/*
 * Lets the user enter a distance in centimetres for each speaker in a product's speaker group,
 * then writes the edited group back to the product. On view initialization the product comes
 * either from a serial-number parameter or from the setup conductor. The raw speaker group is then
 * read from the device, and InitList turns each visible speaker into an entry cell. External
 * speakers are listed directly. The per-channel internal cells are held back and appear under one
 * generic internal cell only when the user toggles them. Every value change edits the in-memory
 * group and feeds a throttler whose callback saves the whole group. In the influence setup flow, a
 * Continue button saves once more and advances the setup.
 */
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.Buttons;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.ListItems.ExpandingIconTextCell;
using OneApp.Controls.ViewModels.Popups.Confirm;
using OneApp.Controls.ViewModels.Popups.List;
using OneApp.Controls.ViewModels.Text;
using OneApp.Core.Extensions;
using OneApp.Core.Helpers.ListeningPosition;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Managers.Streaming.Persistence;
using OneApp.Core.Models;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Core.Models.Product.Output;
using OneApp.Core.Models.Product.Speakers;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Threading;
using OneApp.Utilities.Timers;
using OneApp.VisualHelpers.ImageTypes;

namespace OneApp.PageModels.Products.Settings.ListeningPosition.Edit
{
    internal class ListeningPositionEditDistancePageModel : ContentArchetypeViewModel
    {
        public const string SerialNumberParameterKey = "SerialNumberParameterKey";
        public const string SpeakerGroupIdParameterKey = "SpeakerGroupIdParameterKey";
        private const string GenericInternalOutput = "GenericInternalOutput";
        /// <summary>
        /// Upper bound, in the centimetres the cells display, that SaveThrottler applies to
        /// per-speaker input; for example, typing 2000 is stored and shown as 1500.
        /// </summary>
        private const int MaxDistance = 1500;

        /// <summary>
        /// Receives every value change from the cells and calls SaveSpeakerSettingsAsync, so that
        /// typing several digits in a row does not have to trigger a device write for each change.
        /// </summary>
        private ThrottlingExecutor<int> _saveThrottler;
        private readonly IProductList _productList;
        private IProduct _product;
        /// <summary>
        /// Raw speaker group read from the device, and the object written back on save. The
        /// SpeakerItems carried by the cells come from its ordered Items. It stays null if loading
        /// fails, which makes SaveSpeakerGroup return false without writing.
        /// </summary>
        private SpeakerGroup _speakerGroup;
        private bool _isInternalShown;

        /// <summary>
        /// Cells for the individual internal outputs. InitList fills this list instead of
        /// InternalSpeakers, and OnToggleSeeMoreInternalSpeakers moves these cells in and out of
        /// view. The generic cell's edits are copied to the cells whose ids are internal ids.
        /// </summary>
        private List<EntryActionCellViewModel> _internalOutputsToHide = [];

        public string ExternalHeaderText { get; } = FeatureResources.GeneralConnectedSpeakers;

        public string InternalHeaderText { get; } = FeatureResources.GeneralSoundbar;

        public string VirtualHeaderText { get; } = FeatureResources.GeneralVirtualSpeakers;

        public DispatchedObservableCollection<EntryActionCellViewModel> ExternalSpeakers { get; } = [];

        public DispatchedObservableCollection<EntryActionCellViewModel> InternalSpeakers { get; } = [];

        public DispatchedObservableCollection<EntryActionCellViewModel> VirtualSpeakers { get; } = [];

        public ListeningPositionEditDistancePageModel(IProductList productList)
        {
            _productList = productList;
            PageTitle = FeatureResources.SpeakerDistance;

            _saveThrottler = new(SaveSpeakerSettingsAsync, 1000);
            HeaderBodyText = new() { Text = FeatureResources.MeasureSpeakerDistancesAndInput, MetaText = FeatureResources.MeasureSpeakerDistancesAndInputMeta };

            // In the influence setup flow the footer becomes a fixed container, and
            // OnViewInitializedAsync later puts a Continue button into it.
            if (SetupConductor.Parameters?.SetupCategory == SetupCategory.influence)
            {
                FooterViewModel.UseContainer = true;
                FooterViewModel.IsStatic = true;
            }

            ToggleSeeMoreInternalSpeakers = new(OnToggleSeeMoreInternalSpeakers);
        }

        public BodyTextViewModel HeaderBodyText { get; }

        public Command ToggleSeeMoreInternalSpeakers { get; }

        public bool IsInternalShown
        {
            get => _isInternalShown;
            set => Set(ref _isInternalShown, value);
        }

        protected IProduct Product => _product;

        protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            // If the serialnumber param is set,
            // it means this page is shown from the diagnostics section, and not in the listening position setup flow
            // and therefore we need to load the product from params and other parameters.
            if (parameters.TryGetValue(SerialNumberParameterKey, out var serialNumber) && !string.IsNullOrEmpty(serialNumber))
            {
                // Resolving by serial number can yield null, which is handled by the early return
                // below.
                _product = _productList.ResolveBySerialNumber(serialNumber);
            }
            else
            {
                _product = SetupConductor.Parameters?.Product;
            }

            if (_product == null)
            {
                // Without a product nothing is listed and the base initialization is skipped as
                // well.
                return;
            }

            // load latest speaker group from device
            if (parameters.TryGetValue(SpeakerGroupIdParameterKey, out var speakerGroupId))
            {
                _speakerGroup = await _product.SpeakerGroup.GetRawSpeakerGroupAsync(speakerGroupId);
            }
            else
            {
                _speakerGroup = await _product.SpeakerGroup.GetRawSpeakerGroupAsync(SetupConductor.Parameters?.ListeningPositionSpeakerGroupId);
            }

            if (_speakerGroup != null)
            {
                // Connected speakers are fetched so that MapWisaSpeakers can match them to the
                // group items before ordering; the ordered list then drives InitList.
                var connectedSpeakers = await _product.Output.GetConnectedSpeakersAsync(true);

                _speakerGroup.Items?.MapWisaSpeakers(connectedSpeakers, _productList);
                var orderedSpeakers = _speakerGroup.Items.OrderSpeakers();

                InitList(orderedSpeakers);
            }

            if (SetupConductor.Parameters?.SetupCategory == SetupCategory.influence)
            {
                // Continue is wired to Next, which saves the group before advancing the setup.
                FooterViewModel.UsePrimaryButton(FeatureResources.GeneralContinue, new Command(Next));
            }

            await base.OnViewInitializedAsync(parameters);
        }

        /// <summary>
        /// Builds a cell for every non-hidden item and then routes it. Virtual outputs are dropped:
        /// their cell is built but never added. Internal outputs go to _internalOutputsToHide, and
        /// all other outputs go to ExternalSpeakers. For the type "other", the title is replaced
        /// with the helper's friendly name, or left empty when the helper returns null.
        /// </summary>
        protected void InitList(List<SpeakerItem> items)
        {
            var containsInternalTV = false;
            foreach (var output in items)
            {
                if (output.Role == SpeakerGroupMemberRole.Hidden)
                {
                    continue;
                }
                var cell = CreateCell(output);

                if (string.Equals(output.Type, "other", StringComparison.InvariantCultureIgnoreCase))
                {
                    cell.Title = SpeakerGroupIdHelper.GetFriendlyOtherName(output.Id) ?? string.Empty;
                }

                if (SpeakerGroupIdHelper.IsVirtualOutput(output.Id))
                {
                    continue;
                }

                if (SpeakerGroupIdHelper.IsInternalOutput(output.Id))
                {
                    containsInternalTV = true;
                    cell.ProductImageType = SpeakerGroupIdHelper.GetImageFromId(output.Id);
                    cell.ProductInfo = Product?.ProductInfo;
                    _internalOutputsToHide.Add(cell);
                }
                else
                {
                    ExternalSpeakers.Add(cell);
                }
            }

            // The generic internal cell is added only when the product type supports internal
            // speakers and at least one visible internal output was seen. Its starting distance
            // comes from the visible centre-id item or, failing that, the first visible item with
            // an internal id; if neither exists it starts empty.
            if (_product.ProductType.Capabilities.TypeCapabilities.SupportsInternalSpeakers && containsInternalTV)
            {
                var genericInternalOutput = items.FirstOrDefault(x => x.Id == ListeningPositionExtensions.GetCenterId() && x.Role != SpeakerGroupMemberRole.Hidden) ?? //Check first for standard TV id
                                            items.FirstOrDefault(x => ListeningPositionExtensions.GetInternalIds().Contains(x.Id) && x.Role != SpeakerGroupMemberRole.Hidden); //Fallback to internal ids (namespaced id)
                CreateGenericInternalOutput(genericInternalOutput?.Distance);
            }
        }

        /// <summary>
        /// The title comes from the speaker's product info when present, otherwise from its
        /// friendly name or type. A distance of 0 or less, or null, shows as empty text with the
        /// add-distance prompt visible; a distance of 250 shows "250" with no prompt. The
        /// SpeakerItem is stored as IdentificationObject, which SaveThrottler and Tap use to reach
        /// the speaker.
        /// </summary>
        private EntryActionCellViewModel CreateCell(SpeakerItem output)
        {
            EntryActionCellViewModel cell;
            if (output.ProductInfo is { } productInfo)
            {
                cell = new(productInfo.GetProductName(Product.ProductInfo.Serial), output.RoleText, productInfo);
            }
            else
            {
                cell = new(output.FriendlyName ?? output.Type, output.RoleText, output.Type);
            }

            var distance = output?.Distance > 0 ? output.Distance.ToString() : string.Empty;

            cell.FocusCommand = new Command<EntryActionCellViewModel>(Focus);
            cell.TapCommand = new Command<EntryActionCellViewModel>(Tap);
            cell.PostFixText = "cm";
            cell.Value = distance;
            cell.Keyboard = Keyboard.Numeric;
            cell.ValueChangedCommand = new Command<EntryActionCellViewModel>(SaveThrottler);
            cell.IdentificationObject = output;
            cell.InitValueText = FeatureResources.AddDistance;
            cell.ShouldShowInitText = string.IsNullOrEmpty(distance);
            return cell;
        }

        /// <summary>
        /// Once a field is focused, the prompt is hidden and "-" becomes the placeholder.
        /// </summary>
        private void Focus(EntryActionCellViewModel viewModel)
        {
            viewModel.ValuePlaceholder = "-";
            viewModel.ShouldShowInitText = false;
        }

        private void Tap(EntryActionCellViewModel viewModel)
        {
            // Test sound is started or stopped only for external speakers. Internal outputs are
            // skipped, and so is the generic cell, which has no SpeakerItem and no tap command.
            if (viewModel.IdentificationObject is SpeakerItem speaker &&
                !SpeakerGroupIdHelper.IsInternalOutput(speaker.Id) &&
                !SpeakerGroupIdHelper.IsVirtualOutput(speaker.Id))
            {
                BackgroundTask.RunNonBlocking(Product.Output.StartStopSoundForChannelAsync(speaker.Id), true);
            }
        }

        /// <summary>
        /// Builds the single cell that stands for the soundbar's internal speakers, titled with the
        /// product family name. It is given no IdentificationObject, which is how SaveThrottler
        /// recognizes it. It is inserted at index 0 so it stays above the per-output cells that the
        /// toggle appends. A null distance counts as no distance, because null &gt; 0 is false.
        /// </summary>
        private void CreateGenericInternalOutput(int? distance)
        {
            var hasDistance = distance > 0;
            InternalSpeakers.InsertOnUI(0, new EntryActionCellViewModel(_product.ProductType.FamilyName, string.Empty, _product.ProductInfo)
            {
                FocusCommand = new Command<EntryActionCellViewModel>(Focus),
                PostFixText = "cm",
                Keyboard = Keyboard.Numeric,
                ValueChangedCommand = new Command<EntryActionCellViewModel>(SaveThrottler),
                InitValueText = FeatureResources.AddDistance,
                ValuePlaceholder = hasDistance ? "-" : string.Empty,
                Value = hasDistance ? distance.ToString() : string.Empty,
                ShouldShowInitText = hasDistance is false
            });
        }

        /// <summary>
        /// Handles value changes from both kinds of cell. A cell bound to a SpeakerItem updates
        /// that item. The generic cell, whose IdentificationObject is null, copies its value to
        /// every internal-id cell in _internalOutputsToHide and to their items. In both branches,
        /// text that does not parse becomes 0, since TryParse outputs 0 on failure, and the
        /// throttler is then signalled.
        /// </summary>
        private void SaveThrottler(EntryActionCellViewModel cell)
        {
            if (cell.IdentificationObject is SpeakerItem output)
            {
                int.TryParse(cell.Value, out var distanceValue);

                // Max distance is 1500.
                if (distanceValue > MaxDistance)
                {
                    distanceValue = MaxDistance;
                    // Writing the capped value back keeps the field in step with what is stored.
                    cell.Value = distanceValue.ToString();
                }
                output.Distance = distanceValue;
                _saveThrottler.ChangeValue(distanceValue);
            }
            else if (cell.IdentificationObject is null)
            {
                int.TryParse(cell.Value, out var distanceValue);

                foreach (var offset in ListeningPositionExtensions.GetInternalIds())
                {
                    var offsetCell = _internalOutputsToHide.FirstOrDefault(x => x.IdentificationObject is SpeakerItem item && item.Id == offset);

                    var offsetOutput = offsetCell?.IdentificationObject as SpeakerItem;

                    if (offsetCell is null || offsetOutput is null)
                    {
                        // An internal id with no matching cell is logged and skipped, so the
                        // remaining ids still receive the value.
                        _logger.Warn("Couldn't find speaker item matching offset id: " + offset);
                        continue;
                    }

                    offsetOutput.Distance = distanceValue;
                    offsetCell.Value = distanceValue.ToString();
                    // Mirrors Focus, so these cells look like edited fields once they are
                    // expanded.
                    offsetCell.ValuePlaceholder = "-";
                    offsetCell.ShouldShowInitText = false;
                }
                _saveThrottler.ChangeValue(distanceValue);
            }
        }

        /// <summary>
        /// Throttler callback. The value argument is ignored, because distances are already written
        /// into the group's items before the throttler is signalled.
        /// </summary>
        private async void SaveSpeakerSettingsAsync(int value)
        {
            await SaveSpeakerGroup();
        }

        /// <summary>
        /// Writes the whole in-memory group to the product and returns the product's result,
        /// logging a warning on failure. Returns false without calling the product when either the
        /// product or the group is missing.
        /// </summary>
        protected async Task<bool> SaveSpeakerGroup()
        {
            if (_product != null && _speakerGroup != null)
            {
                var success = await _product.SpeakerGroup.SetRawSpeakerGroupAsync(_speakerGroup);
                if (!success)
                {
                    _logger.Warn("Speaker group was not saved in distance: " + _speakerGroup?.Id);
                }

                return success;
            }

            return false;
        }

        /// <summary>
        /// The group is saved first, and the setup advances whether or not the save succeeded.
        /// </summary>
        private async void Next()
        {
            await SaveSpeakerGroup();
            await SetupConductor.NextComponentAsync();
        }

        /// <summary>
        /// Flips IsInternalShown first, then adds or removes the per-output internal cells one by
        /// one with a 5 ms pause between them. The generic cell at index 0 stays in place
        /// throughout.
        /// </summary>
        private async void OnToggleSeeMoreInternalSpeakers()
        {
            if (_isInternalShown)
            {
                IsInternalShown = false;
                foreach (var cell in _internalOutputsToHide)
                {
                    InternalSpeakers.RemoveOnUI(cell);
                    await Task.Delay(5);
                }
                return;
            }

            IsInternalShown = true;
            foreach (var cell in _internalOutputsToHide)
            {
                InternalSpeakers.AddOnUI(cell);
                await Task.Delay(5);
            }
        }
    }
}
