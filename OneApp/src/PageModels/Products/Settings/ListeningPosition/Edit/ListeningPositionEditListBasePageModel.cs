/*
 * Builds an editable, selectable list of the speakers in a product's listening-position speaker
 * group, and can save that group back to the product. On view initialization it resolves the
 * product from a serial-number parameter or the setup conductor, and loads the raw speaker group
 * by a parameter id or the conductor's id. It then hands the ordered speaker items and the
 * connected speakers to InitList. InitList is empty here; an override fills the three speaker
 * groups, and only groups with items are shown. In the grouped-speakers setup flow, a Continue
 * button saves the group and advances the conductor.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using OneApp.Controls.Common;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Core.Models.Product.Output;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;

namespace OneApp.PageModels.Products.Settings.ListeningPosition.Edit
{
    internal class ListeningPositionEditListBasePageModel : ListArchetypeViewModel<ViewModelBase>
    {
        #region Constants

        /// <summary>
        /// Each key's value is its own name, so callers pass parameters under these exact strings.
        /// </summary>
        public const string SerialNumberParameterKey = nameof(SerialNumberParameterKey);
        public const string SpeakerGroupIdParameterKey = nameof(SpeakerGroupIdParameterKey);

        #endregion Constants

        #region Fields

        private readonly IProductList _productList;

        private IProduct? _product;
        private SpeakerGroup? _speakerGroup;

        #endregion Fields

        #region Constructors

        public ListeningPositionEditListBasePageModel(IProductList productList)
        {
            _productList = productList;

            ListArchetypeType = ListArchetypeTypesEnum.SelectableGroupedList;

            // Each group gets a localized header and starts empty; only InitList adds items to
            // them.
            ExternalSpeakers = new GroupObservableCollection<ViewModelBase>(FeatureResources.GeneralConnectedSpeakers);
            InternalSpeakers = new GroupObservableCollection<ViewModelBase>(FeatureResources.GeneralInternalSpeakers);
            VirtualSpeakers = new GroupObservableCollection<ViewModelBase>(FeatureResources.GeneralVirtualSpeakers);

            // The same setup category also adds the Continue button once the view has been
            // initialized.
            if (SetupConductor.Parameters?.SetupCategory == SetupCategory.GroupedSpeakers)
            {
                FooterViewModel.UseContainer = true;
                FooterViewModel.IsStatic = true;
            }
        }

        #endregion Constructors

        #region Properties

        protected GroupObservableCollection<ViewModelBase> ExternalSpeakers { get; }
        protected GroupObservableCollection<ViewModelBase> InternalSpeakers { get; }
        protected GroupObservableCollection<ViewModelBase> VirtualSpeakers { get; }

        protected IProduct? Product => _product;

        #endregion Properties

        #region Methods

        [SuppressMessage("Style", "IDE0305:Simplify collection initialization")]
        [SuppressMessage("Style", "IDE0028:Simplify collection initialization")]
        protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            // A missing or empty serial number falls back to the product held by the setup
            // conductor.
            if (parameters.TryGetValue(SerialNumberParameterKey, out string? speakerSerialNumber) && !string.IsNullOrEmpty(speakerSerialNumber))
            {
                _product = _productList.ResolveBySerialNumber(speakerSerialNumber);
            }
            else
            {
                _product = SetupConductor.Parameters?.Product;
            }

            // With no product, GroupedList is never set and base initialization is skipped.
            if (_product is null)
            {
                return;
            }

            List<GroupObservableCollection<ViewModelBase>> groupsToInclude;

            // A present but empty id is passed through as is, unlike the serial number.
            if (parameters.TryGetValue(SpeakerGroupIdParameterKey, out string? speakerGroupId))
            {
                _speakerGroup = await _product.SpeakerGroup.GetRawSpeakerGroupAsync(speakerGroupId);
            }
            else
            {
                _speakerGroup = await _product.SpeakerGroup.GetRawSpeakerGroupAsync(SetupConductor.Parameters?.ListeningPositionSpeakerGroupId);
            }

            List<OutputSpeaker>? speakers;
            List<SpeakerItem>? sortedSpeakers;
            // If the group or its items are null, InitList is not called and all three groups stay
            // empty.
            if (_speakerGroup?.Items is not null)
            {
                speakers = await _product.Output.GetConnectedSpeakersAsync(true);
                // The items are mapped against the connected speakers before ordering, so InitList
                // gets the ordered items together with that same speaker list.
                _speakerGroup.Items?.MapWisaSpeakers(speakers, _productList);
                sortedSpeakers = _speakerGroup.Items.OrderSpeakers();
                InitList(sortedSpeakers, speakers);
            }

            groupsToInclude = [];

            if (ExternalSpeakers.Any())
            {
                groupsToInclude.Add(ExternalSpeakers);
            }

            // Virtual speakers are shown only if internal speakers exist; for example, 0 internal
            // and 2 virtual gives no virtual group.
            if (InternalSpeakers.Any())
            {
                groupsToInclude.Add(InternalSpeakers);

                if (VirtualSpeakers.Any())
                {
                    groupsToInclude.Add(VirtualSpeakers);
                }
            }

            GroupListObservableCollection<ViewModelBase> groups = [];
            foreach (GroupObservableCollection<ViewModelBase> group in groupsToInclude)
            {
                groups.Add(group);
            }

            // Assigned once, after all groups are filled, in the order external, internal,
            // virtual.
            GroupedList = groups;

            if (SetupConductor.Parameters?.SetupCategory == SetupCategory.GroupedSpeakers)
            {
                FooterViewModel.UsePrimaryButton(FeatureResources.GeneralContinue, new Command(Next));
            }

            await base.OnViewInitializedAsync(parameters);
        }

        protected virtual void InitList(List<SpeakerItem> items, List<OutputSpeaker> Outputs)
        {
        }

        /// <summary>
        /// Returns false without saving when the product or group is missing; a failed save also
        /// returns false and logs the group id.
        /// </summary>
        protected async Task<bool> SaveSpeakerGroup()
        {
            if (_product is not null && _speakerGroup is not null)
            {
                var success = await _product.SpeakerGroup.SetRawSpeakerGroupAsync(_speakerGroup);
                if (!success)
                {
                    _logger.Warn("Speaker group was not saved: " + _speakerGroup?.Id);
                }

                return success;
            }

            return false;
        }

        /// <summary>
        /// Advances the conductor even when the save returns false.
        /// </summary>
        private async void Next()
        {
            await SaveSpeakerGroup();

            await SetupConductor.NextComponentAsync(null);
        }

        #endregion Methods
    }
}
