/*
 * Settings page for an existing listening position's room compensation. It offers a switch that
 * temporarily disables compensation, a button that deletes the position's filters, and, on product
 * software 2.5 or later, a button that reruns compensation. The product jabber id and the speaker
 * group id arrive as navigation parameters under the two public keys. The switch handler is
 * attached on load and detached on unload, and unloading also turns compensation back on, so the
 * temporary disable ends when the page is left.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Providers.ProductSetup;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Core.Models.Product.RoomCompensation;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.Strings;

namespace OneApp.PageModels.Products.Settings.ListeningPosition
{
    public class ListeningPositionRoomCompensationPageModel : ContentArchetypeViewModel
    {
        /// <summary>
        /// Callers must pass both keys. The parameters dictionary must not be null and must contain
        /// ProductParameterKey, or its indexer throws during initialization.
        /// </summary>
        public const    string                  ProductParameterKey         = "ProductParameterKey";
        public const    string                  SpeakerGroupParameterKey    = "SpeakerGroupParameterKey";

        private readonly IProductSetupInitializer          _setupInitializer;
        private readonly IAppManagers                      _managers;
        private readonly IAppServices                      _services; 

        private IProduct?                                   _product;
        private string?                                     _speakerGroupId;
        private SwitchActionCellViewModel                   _roomCompensationSwitch;

        public ListeningPositionRoomCompensationPageModel(
            IAppManagers managers,
            IAppServices services,
            IProductSetupInitializer setupInitializer)
        {
            PageTitle                   = FeatureResources.GeneralRoomCompensation;
            _managers                   = managers;
            _services                   = services;
            _setupInitializer           = setupInitializer;
            // The switch starts off. Because its label is about disabling, a switch value of true
            // means compensation is off.
            _roomCompensationSwitch     = new SwitchActionCellViewModel(FeatureResources.RoomCompensationTemporaryDisable, false);

            FooterViewModel.UseSecondaryButton(FeatureResources.RoomCompensationDeleteFilters, new RelayCommand(DeleteRoomCompensationFilters));
        }

        #region Properties
        
        public string Description => FeatureResources.RoomCompensationTemporaryDsiableDescription;

        public SwitchActionCellViewModel    RoomCompensationSwitch                      => _roomCompensationSwitch;

        /// <summary>
        /// The null-forgiving access throws if this is read before a product has been resolved.
        /// </summary>
        public ProductInfo?                 ProductInfo                                 => _product!.ProductInfo;

        #endregion


        #region Command Handlers

        /// <summary>
        /// Looks up the listening position whose SpeakerGroupId matches the navigation parameter,
        /// then hands the product, group id and position id to the setup initializer. If no
        /// position matches, nothing happens.
        /// </summary>
        private async void OnRerunRoomCompensation()
        {
            if (_product is not null)
            {
                var speakerGroup = (await _product.ListeningPosition.GetAllListeningPositionsAsync())?
                    .FirstOrDefault(x => x.SpeakerGroupId == _speakerGroupId);

                if (speakerGroup is not null)
                {
                    await _setupInitializer.InitializeListeningPositionRoomCompensationAsync(_product, _speakerGroupId, speakerGroup.Id);
                }
            }
        }

        private async void OnRoomCompensationTemporaryEnableChanged(object? sender, bool e)
        {
            if (_product is null)
            {
                return;
            }

            // Temporary enable room compensation
            await _product.RoomCompensation.SetRoomCompensationEnabledAsync(!RoomCompensationSwitch.Value);
        }

        private async void DeleteRoomCompensationFilters()
        {
            if (_product is null)
            {
                return;
            }

            // The speaker group id must be a valid Guid string, or the Guid constructor throws
            // before the page goes back one level.
            await _product.ListeningPosition.DeleteRoomCompensationFiltersAsync(new Guid(_speakerGroupId!));
            _services.Navigation.GoBack(1);
        }

        #endregion


        #region Overrides

        protected override Task OnViewInitializedAsync(IDictionary<string, string>? parameters)
        {
            var productId               = parameters![ProductParameterKey];
            // The speaker group id is read only when the product resolves. With an unknown id,
            // both fields stay null and only the delete and switch buttons are shown.
            var product                 = _managers.ProductList.ResolveByJabberId(productId);

            if (product is not null)
            {
                _product                = product;
                _speakerGroupId         = parameters[SpeakerGroupParameterKey];
            }

            // The rerun button appears only from software version 2.5 onward, using Version
            // comparison. For example, 2.4.9 is below 2.5 and gets no button, while 2.5 and 3.0
            // do.
            if (_product is not null && _product.ProductInfo.ProductSoftwareVersion() >= new Version(2, 5))
            {
                FooterViewModel.UsePrimaryButton(FeatureResources.RerunRoomCompensation, new RelayCommand(OnRerunRoomCompensation));
            }

            return base.OnViewInitializedAsync(parameters);
        }

        protected override Task OnDerivedLoadAsync()
        {
            RoomCompensationSwitch.ValueChanged += OnRoomCompensationTemporaryEnableChanged;

            return base.OnDerivedLoadAsync();
        }

        protected override async Task OnDerivedUnloadAsync()
        {
            // The handler is detached before compensation is forced back on.
            RoomCompensationSwitch.ValueChanged -= OnRoomCompensationTemporaryEnableChanged;

            // Resume room compensation when leaving the page
            if (_product is not null)
            {
                await _product.RoomCompensation.SetRoomCompensationEnabledAsync(true);
            }
            await base.OnDerivedUnloadAsync();
        }
        #endregion

    }
}
