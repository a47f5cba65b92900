/*
 * Lists the listening positions stored on one product as tappable rows and offers a footer button
 * to start creating a new position. The product is found from a serial number passed in the
 * navigation parameters, and the list is loaded from it during view initialization. The first
 * OnDerivedLoadAsync call only sets a flag; each later call reloads the list when a product has
 * been resolved. Tapping a row starts activating that position on the product, then opens its edit
 * page. The create-new button uses the jabber id captured at initialization.
 */
using System.Collections.ObjectModel;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Images;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;
using OneApp.Utilities.Threading;

namespace OneApp.PageModels.Products.Settings.ListeningPosition
{
    public class ListeningPositionListPageModel : ListArchetypeViewModel
    {
        /// <summary>
        /// Navigation parameter key for the product serial. If it is absent, no product is
        /// resolved, no list is loaded, and create-new passes the empty initial jabber id.
        /// </summary>
        public const string SerialNumberParameterKey = "SerialNumberParameterKey";
        private readonly IProductList _productList;
        private readonly INavigationService _navigation;

        private IProduct _product;

        /// <summary>
        /// Set by the first OnDerivedLoadAsync call so that only later calls reload the list.
        /// </summary>
        private bool _viewIsInitialized;

        private string serialNumber = string.Empty;
        private string jabberId = string.Empty;

        public ListeningPositionListPageModel(IProductList productList, INavigationService navigation)
        {
            PageTitle = FeatureResources.GeneralListeningPositions;
            _productList = productList;
            _navigation = navigation;
            FooterViewModel.IsStatic = true;

            FooterViewModel.UsePrimaryButton(FeatureResources.ListeningPositionCreateNew,
                                  new Command(NavigateToCreateNew));
        }

        protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            if (parameters.TryGetValue(SerialNumberParameterKey, out string serialNumberString))
            {
                // The serial is kept for edit navigation and the jabber id for create-new
                // navigation.
                serialNumber = serialNumberString;
                _product = _productList.ResolveBySerialNumber(serialNumberString);
                jabberId = _product.ProductInfo.JabberId;

                await LoadListeningPositionsAsync();
            }

            await base.OnViewInitializedAsync(parameters);
        }

        protected override async Task OnDerivedLoadAsync()
        {
            if (_viewIsInitialized && _product != null)
            {
                await LoadListeningPositionsAsync();
            }

            _viewIsInitialized = true;
            await base.OnDerivedLoadAsync();
        }

        private async Task LoadListeningPositionsAsync()
        {
            var listeningPositionInfo = await _product.ListeningPosition.GetAllListeningPositionsAsync();

            // A null result leaves the current ActionList unchanged.
            if (listeningPositionInfo != null)
            {
                // Entries with a null or empty name are dropped, and each row carries its position
                // Id as the command parameter. For example, {Name "Sofa", Id "1"} and {Name "", Id
                // "2"} produce a single "Sofa" row whose tap passes "1".
                var commandActionCellVmList = listeningPositionInfo
                                             .Where(x => !string.IsNullOrEmpty(x.Name))
                                             .Select(x => new CommandActionCellViewModel(x.Name, new Command<string>(NavigateToListeningPositionEdit), ImageType.RightArrow, commandParameter: x.Id, isChevronVisible: true));

                // A new collection is built and assigned in one step, so the list is replaced as a
                // whole rather than changed item by item.
                var actionList = new ObservableCollection<ActionCellBaseViewModel>();
                foreach (var item in commandActionCellVmList)
                {
                    actionList.Add(item);
                }
                ActionList = actionList;
            }
        }

        private void NavigateToListeningPositionEdit(string listeningPositionId)
        {
            // Activation is started without waiting, so navigation to the edit page is not delayed
            // by the product call.
            _product.ListeningPosition.ActivateListeningPositionAsync(listeningPositionId).RunNonBlocking();
            _navigation.NavigateToListeningPositionEdit(serialNumber, listeningPositionId);
        }

        private void NavigateToCreateNew()
        {
            _navigation.NavigateToListeningPositionStartSetupView(jabberId);
        }
    }
}
