/*
 * Builds the list of a product's remote sources so the user can pick one and edit its behaviour.
 * Navigation parameters give the product's jabber id and whether the TV list is wanted.
 * OnViewInitializedAsync resolves the product and sets the fields, and it must run before
 * OnDerivedLoadAsync, whose background fetch reads them. The fetch fills ActionList with one row
 * per source. Tapping a row opens the Mozart or the Bnr source edit view, depending on which
 * source API the product uses.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Factories;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.Source;
using OneApp.Extensions;
using OneApp.Strings;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Text;
using OneApp.Layouts.Archetypes;
using OneApp.ViewModels.Remote;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Text.Json;
using OneApp.Core.Models.FontImage;
using OneApp.Utilities.Threading;

namespace OneApp.PageModels.Products.Settings.Sources;

public class SourceBehaviourPageModel : ListArchetypeViewModel
{
    private readonly IProductList _productList;
    private readonly INavigationService _navigationService;

    private string _jabberId;
    private IProduct _product;
    /// <summary>
    /// Set from the product's capabilities; chooses content triggers or the Dratedex remote source
    /// list as the data source.
    /// </summary>
    private bool _isMozart;
    private bool _isTvList;

    public BodyTextViewModel BodyTextVM { get; set; } = new BodyTextViewModel();

    public const string JabberIdKey = "JabberIdKey";
    public const string IsTVListKey = "IsTVListKey";

    public SourceBehaviourPageModel(IProductList productList, INavigationService navigationService)
    {
        _productList = productList;
        _navigationService = navigationService;

        PageTitle = FeatureResources.RemoteListSourceBehaviour;
        ListArchetypeType = ListArchetypeTypesEnum.Content;
    }

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // Both keys must be present in the parameters, or the dictionary indexer throws
        // KeyNotFoundException.
        _jabberId = parameters[JabberIdKey];
        _product = _productList.ResolveByJabberId(_jabberId);
        // The flag arrives as JSON text such as "true" or "false"; any other text makes
        // Deserialize throw.
        _isTvList = JsonSerializer.Deserialize<bool>(parameters[IsTVListKey]);
        _isMozart = _product.ProductType.Capabilities.TypeCapabilities.SupportsMozart;
        // The CA44 product type gets its own body text; every other type shares one text.
        BodyTextVM.Text = _product.ProductType == ProductTypeFactory.AllProducts.CA44 ? FeatureResources.RemoteListSourceBehaviourBodyCA44 : FeatureResources.RemoteListSourceBehaviourBody;

        return base.OnViewInitializedAsync(parameters);
    }

    protected override Task OnDerivedLoadAsync()
    {
        // The fetch is not awaited, so the page loads with the previous list, and rows appear once
        // GetSourcesAsync assigns ActionList.
        BackgroundTask.RunNonBlocking(GetSourcesAsync(), true);

        return base.OnDerivedLoadAsync();
    }

    private bool SupportsSourceEditing()
    {
        return _product?.ProductType.Capabilities.SetupCapabilities.SupportsMozartSourceConfig == true || _product?.ProductType.Capabilities.BnrCapabilities.SupportsSourceEditing == true;
    }

    private async Task GetSourcesAsync()
    {
        var sources = new List<SourceCommandActionCellViewModel>();

        if (_product is not null)
        {
            List<DratedexRemoteSourceViewModel> fullSourceList;

            if (_isMozart)
            {
                var contentTriggers = await _product.ContentTrigger.GetContentTriggersAsync();

                if (contentTriggers != null)
                {
                    // Ids containing "mainTv" anywhere or starting with "tv" count as home
                    // theatre. For example, "tvHdmi1" matches and "hdmiTv" does not; both checks
                    // are case-sensitive. Triggers with a null id never match.
                    var homeTheaterSources = contentTriggers.Where(x => x.Id?.Contains("mainTv") == true || x.Id?.StartsWith("tv") == true).ToList();
                    // The TV list keeps only the home theatre triggers. The other list keeps the
                    // rest, including triggers with a null id.
                    contentTriggers = _isTvList ? homeTheaterSources : contentTriggers.Except(homeTheaterSources).ToList();

                    // Unavailable triggers and the "classicsAdapter" and "dranolor" ids are never
                    // listed. Entries sharing a title keep only the first, so two triggers with
                    // the same title give one row, and its command opens the first trigger's id.
                    contentTriggers.Where(x => x.Available && x.Id != "classicsAdapter" && x.Id != "dranolor").DistinctBy(x => x.Title).ForEach(x => sources.Add(new SourceCommandActionCellViewModel(x.Title ?? string.Empty, new RelayCommand<string>(MozartSourceSelected), ImageType.COMMUNITY, commandParameter: x.Id)));
                }
            }
            else
            {
                // These category names are compared exactly, including case, against each source's
                // Category.
                var sourceCategory = _isTvList ? new string[] { "Tv", "Media" } : new string[] { "Music", "Radio" };

                fullSourceList = await _product.DratedexGetAllRemoteSourcesAsync();

                var sourceList = new List<RemoteSourceViewModel>();
                // Keeps only non-null sources whose category is one of the four known names. Null
                // entries and null categories are dropped.
                fullSourceList.ForEach(x =>
                {
                    if (x?.Category?.Equals("Tv") == true || x?.Category?.Equals("Media") == true)
                    {
                        sourceList.Add(x);
                    }

                    if (x?.Category?.Equals("Music") == true || x?.Category?.Equals("Radio") == true)
                    {
                        sourceList.Add(x);
                    }
                });

                // Narrows to the chosen list's two categories. In the TV list, a "Media" source
                // stays and a "Radio" source is dropped.
                sourceList.Where(x => sourceCategory.Contains(x.Category)).ToList()
                    .ForEach(x => sources.Add(new SourceCommandActionCellViewModel(x.Title ?? string.Empty, new RelayCommand<RemoteControlConfigureItemViewModel>(DRATEDEXSourceSelected), commandParameter: x, rightFontImage: FontImageEnum.profile_settings)));
            }
        }

        // The whole collection is replaced. It is empty when there is no product, when no triggers
        // come back, or when nothing matches.
        ActionList = new ObservableCollection<Controls.ViewModels.ListItems.ActionCell.ActionCellBaseViewModel>(sources);
    }

    private void DRATEDEXSourceSelected(RemoteControlConfigureItemViewModel model)
    {
        // The Bnr edit view gets the product's jabber id and the selected source's id and title.
        _navigationService.NavigateToBnrSourceEditView(_product?.ProductInfo.JabberId, model.Id, model.Title);
    }

    private void MozartSourceSelected(string sourceId)
    {
        // The Mozart edit view gets the product's jabber id and the trigger id passed as the row's
        // command parameter.
        _navigationService.NavigateToMozartSourceEditView(_product?.ProductInfo.JabberId, sourceId);
    }
}
