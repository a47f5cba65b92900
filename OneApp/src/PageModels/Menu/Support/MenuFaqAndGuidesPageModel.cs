/*
 * Shows a fixed menu of two groups: one user-guide entry and four FAQ entries, each opening a web
 * page in the system browser. The list is built once in the constructor. The product used for the
 * user-guide link is resolved later, when the view is initialised with a JSON-encoded JabberIdKey
 * parameter. The FAQ entries open constant URLs.
 */
using System.Text.Json;
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Constants;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Dependency;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.FontImage;
using OneApp.Layouts.Archetypes;
using Microsoft.Maui.ApplicationModel;
using OneApp.Strings;

namespace OneApp.PageModels.Menu.Support;

public class MenuFaqAndGuidesPageModel : ListArchetypeViewModel
{
    /// <summary>
    /// This navigation parameter key expects a JSON string value, for example "\"abc\"", which
    /// yields abc.
    /// </summary>
    public const string JabberIdKey = "JabberIdKey";
    private readonly Lazy<IProductList> _productList;
    /// <summary>
    /// This is null until the view is initialised, and stays null if no product matches the id. In
    /// that case the generic user-guide URL is used.
    /// </summary>
    private IProduct? _product;

    public MenuFaqAndGuidesPageModel(Lazy<IProductList> productList)
    {
        _productList = productList;
        ListArchetypeType = ListArchetypeTypesEnum.Groups;
        PageTitle = FeatureResources.DiagnosticsFAQGuidelinesHeader;
        // Built in the constructor, so the items exist before any navigation parameters arrive.
        // They do not depend on _product until tapped.
        GroupedList = CreateMenuItems();
    }
    
    private IProductList ProductList => _productList.Value;
    
    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // The key must be present, or the indexer throws KeyNotFoundException. The value must be
        // valid JSON, or deserialization throws.
        var jabberId = JsonSerializer.Deserialize<string>(parameters[JabberIdKey]);
        _product = ProductList.ResolveByJabberId(jabberId);
        return base.OnViewInitializedAsync(parameters);
    }
    
    private GroupListObservableCollection CreateMenuItems()
    {
        GroupListObservableCollection groups = new()
        {
            new GroupObservableCollection<ActionCellBaseViewModel>(FeatureResources.DiagnosticsGuidesHeader, new List<ActionCellBaseViewModel>
            {
                new CommandActionCellViewModel(FeatureResources.DiagnosticsGuidesUserGuide, new RelayCommand(OnProductUserGuide),
                    rightFontImage: FontImageEnum.ArrowRight)
            }),
            new GroupObservableCollection<ActionCellBaseViewModel>(FeatureResources.DiagnosticsFAQHeader, new List<ActionCellBaseViewModel>
            {
                new CommandActionCellViewModel(FeatureResources.ProductsLabelHeader, new RelayCommand(OnProducts), rightFontImage: FontImageEnum.ArrowRight),
                new CommandActionCellViewModel(FeatureResources.PageTitleMultiroom, new RelayCommand(OnMultiroom), rightFontImage: FontImageEnum.ArrowRight),
                new CommandActionCellViewModel(FeatureResources.AppHeader, new RelayCommand(OnApp), rightFontImage: FontImageEnum.ArrowRight),
                new CommandActionCellViewModel("TIDAL", new RelayCommand(OnTidal), rightFontImage: FontImageEnum.ArrowRight),
            })
        };
        return groups;
    }

    [Obsolete("Obsolete")]
    private void OnProductUserGuide()
    {
        // Only the first support link is used. A null anywhere in the chain, or an empty
        // SupportLinks, gives null, and the generic guide URL is opened instead.
        var url = _product?.ProductInfo?.GetProductType()?.SupportLinks?.FirstOrDefault()
            ?.Url;
        OpenUrlInBrowser(url ?? FaqConstants.UserGuide);
    }

    private void OnProducts()
    {
        OpenUrlInBrowser(FaqConstants.ProductsSupport);
    }

    private void OnMultiroom()
    {
        OpenUrlInBrowser(FaqConstants.MultiroomSupport);
    }

    private void OnApp()
    {
        OpenUrlInBrowser(FaqConstants.AppSupport);
    }

    private void OnTidal()
    {
        OpenUrlInBrowser(FaqConstants.TidalFAQLink);
    }

    private void OpenUrlInBrowser(string url)
    {
        // The task is discarded without awaiting, so a failure to open the browser is not observed
        // here.
        _ = Browser.OpenAsync(url);
    }
}
