/*
 * Builds a grouped list of help guides for a single product and sends each tap to a browser link,
 * a setup flow or another page. OnViewInitializedAsync reads the product id and a JSON primary
 * action from the navigation parameters, resolves the product, optionally adds a footer button,
 * and then calls GenerateLists to fill GroupedList. Each cell holds its ProductGuide next to a
 * command bound to ItemTapped, and Navigate chooses the route from the guide type. The primary
 * action decides both whether a back button is shown and what the footer button does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Extensions;
using OneApp.Application.Factories;
using OneApp.Application.Interfaces.Services.Browser;
using OneApp.Application.Interfaces.Services.Pkce;
using OneApp.Application.Providers.ProductGuide;
using OneApp.Application.Providers.ProductSetup;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Notifiers;
using OneApp.Controls.ViewModels.Notifiers.Banners;
using OneApp.Core.Exceptions.Setup;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Helpers.Setup;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Network;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.MainPage;
using OneApp.Core.Models.Notifiers;
using OneApp.Core.Models.Notifiers.Banners;
using OneApp.Core.Models.Product;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Core.Models.Support;
using OneApp.Extensions;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Messaging.Analytics;

namespace OneApp.PageModels.Features.ProductSetup.Support;

public class ProductGuidePageModel : ListArchetypeViewModel
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductGuidePageModel));
    /// <summary>
    /// The value under this key is the product's id, which is looked up with
    /// ProductList.ResolveByJabberId.
    /// </summary>
    public const string ProductParameterKey = "ProductParameterKey";
    /// <summary>
    /// The value under this key must be JSON for a ProductGuidePrimaryActionType. With default
    /// System.Text.Json options, an enum is read from its numeric value.
    /// </summary>
    public const string SetupParameterKey = "SetupParameterKey";
    public const string VideoRatio1x1 = "Video1x1";

    /// <summary>
    /// Services are held lazily and resolved on first use through the private properties below, so
    /// building the page model does not build them.
    /// </summary>
    private readonly Lazy<IProductList> _productList;
    private readonly Lazy<INavigationService> _navigationService;
    private readonly Lazy<IBrowserService> _browserService;
    private readonly Lazy<IProductSetupInitializer> _setupConductorInitializer;
    private readonly Lazy<ITinyMessengerHub> _messengerHub;
    /// <summary>
    /// These three fields stay unset until OnViewInitializedAsync runs, and every handler below
    /// reads them.
    /// </summary>
    private IProduct _product;
    private ProductInfo _productInfo;
    private ProductGuidePrimaryActionType _primaryAction;

    public ProductGuidePageModel(
        Lazy<IProductList> productList,
        Lazy<INavigationService> navigationService,
        Lazy<IBrowserService> browserService,
        Lazy<IProductSetupInitializer> setupConductorInitializer,
        Lazy<ITinyMessengerHub> messengerHub)
    {
        PageTitle = FeatureResources.PageTitlsolleDexGuide;
        _productList = productList;
        _navigationService = navigationService;
        _browserService = browserService;
        _setupConductorInitializer = setupConductorInitializer;
        _messengerHub = messengerHub;
        // Grouped mode makes the view render GroupedList, which is the collection GenerateLists
        // appends sections to.
        ListArchetypeType = ListArchetypeTypesEnum.Grouped;
    }

    /// <summary>
    /// With no primary action the page shows no back button; any other action gives the default
    /// back button.
    /// </summary>
    public override BackButtonTypesEnum BackButtonType => PrimaryAction == ProductGuidePrimaryActionType.None
        ? BackButtonTypesEnum.None
        : BackButtonTypesEnum.Default;

    private ProductGuidePrimaryActionType PrimaryAction
    {
        get => _primaryAction;
        set => Set(ref _primaryAction, value);
    }

    private INavigationService NavigationService => _navigationService.Value;

    private IBrowserService BrowserService => _browserService.Value;

    private IProductSetupInitializer ProductSetupInitializer => _setupConductorInitializer.Value;

    private IProductList ProductList => _productList.Value;

    private ITinyMessengerHub MessengerHub => _messengerHub.Value;

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // The indexer throws if either key is missing, so callers must supply both parameters.
        var productId = parameters[ProductParameterKey];
        // _product is dereferenced on the next line, so if this lookup returns null,
        // initialization fails here.
        _product = ProductList.ResolveByJabberId(productId);
        _productInfo = _product.ProductInfo;
        PrimaryAction = JsonSerializer.Deserialize<ProductGuidePrimaryActionType>(parameters[SetupParameterKey]);
        var productType = _product.ProductType;
        // The footer button exists only when there is an action. OnboardingFlow labels it Next;
        // any other non-None action labels it Done.
        if (PrimaryAction != ProductGuidePrimaryActionType.None)
        {
            FooterViewModel.UsePrimaryButton(
                PrimaryAction == ProductGuidePrimaryActionType.OnboardingFlow ? FeatureResources.GeneralNext : FeatureResources.GeneralDone,
                new RelayCommand(Primary));
        }

        // The lists are built before the base call, so GroupedList is already filled when base
        // initialization runs.
        GenerateLists(productType);
        return base.OnViewInitializedAsync(parameters);
    }

    private void GenerateLists(ProductType productType)
    {
        // A null result from the mapper becomes an empty list, and every Any check below then
        // fails, so the page has no sections. Sections are appended in a fixed order: untitled,
        // StartHere, GestureControl, UserInterface, Connectivity, Xbox, PC, NiceToKnow. Inside a
        // section, items keep the mapper's order. For example, guides with categories [PC, None,
        // PC] give an untitled section with one cell followed by a PC section with two.
        var productGuides = ProductGuideMapper.GetProductGuides(productType) ?? new List<ProductGuide>();

        if (productGuides.Any(x => x.Category == SupportCategory.None))
        {
            var listWithNoSubtitle = new List<ActionCellBaseViewModel>();
            productGuides.Where(x => x.Category == SupportCategory.None).ForEach(item =>
            {
                // FAQ and Diagrams entries open a browser through Navigate, so they get the
                // external-link icon. Outside this section and NiceToKnow, every cell uses the
                // internal icon.
                var isExternalLink = item.Type == ProductGuideType.FrequentlyAskedQuestions ||
                                     item.Type == ProductGuideType.Diagrams;

                // The guide is given to the cell together with a command typed for ProductGuide,
                // which ItemTapped receives when the cell is tapped.
                listWithNoSubtitle.Add(new CommandActionCellViewModel(item.Title, new RelayCommand<ProductGuide>(ItemTapped),
                    isExternalLink ? ImageType.CellLinkToExternal : ImageType.CellLinkToInternal, null, null, item, isEnabled: true));
            });

            // Uncategorized guides form the first section, which has an empty header.
            GroupedList.Add(new GroupedActionCellsViewModel(string.Empty, listWithNoSubtitle));
        }

        if (productGuides.Any(x => x.Category == SupportCategory.StartHere))
        {
            var gettingStartedItems = new List<ActionCellBaseViewModel>();
            productGuides.Where(x => x.Category == SupportCategory.StartHere).ForEach(item =>
            {
                gettingStartedItems.Add(new CommandActionCellViewModel(item.Title, new RelayCommand<ProductGuide>(ItemTapped),
                    ImageType.CellLinkToInternal, null, null, item, isEnabled: true));
            });

            GroupedList.Add(new GroupedActionCellsViewModel(FeatureResources.ProductSupportStartHereLabel, gettingStartedItems));
        }

        if (productGuides.Any(x => x.Category == SupportCategory.GestureControl))
        {
            var gestureControlItems = new List<ActionCellBaseViewModel>();
            productGuides.Where(x => x.Category == SupportCategory.GestureControl).ForEach(item =>
            {
                gestureControlItems.Add(new CommandActionCellViewModel(item.Title, new RelayCommand<ProductGuide>(ItemTapped),
                    ImageType.CellLinkToInternal, null, null, item, isEnabled: true));
            });

            GroupedList.Add(new GroupedActionCellsViewModel(FeatureResources.GeneralGestureControls, gestureControlItems));
        }

        if (productGuides.Any(x => x.Category == SupportCategory.UserInterface))
        {
            var userInterfaceItems = new List<ActionCellBaseViewModel>();
            productGuides.Where(x => x.Category == SupportCategory.UserInterface).ForEach(item =>
            {
                userInterfaceItems.Add(new CommandActionCellViewModel(item.Title, new RelayCommand<ProductGuide>(ItemTapped),
                    ImageType.CellLinkToInternal, null, null, item, isEnabled: true));
            });

            GroupedList.Add(new GroupedActionCellsViewModel(FeatureResources.ProductControlMultiButtonTitle, userInterfaceItems));
        }

        if (productGuides.Any(x => x.Category == SupportCategory.Connectivity))
        {
            var connectivityItems = new List<ActionCellBaseViewModel>();
            productGuides.Where(x => x.Category == SupportCategory.Connectivity).ForEach(item =>
            {
                connectivityItems.Add(new CommandActionCellViewModel(item.Title, new RelayCommand<ProductGuide>(ItemTapped),
                    ImageType.CellLinkToInternal, null, null, item, isEnabled: true));
            });

            GroupedList.Add(new GroupedActionCellsViewModel(FeatureResources.GeneralConnectivity, connectivityItems));
        }

        if (productGuides.Any(x => x.Category == SupportCategory.Xbox))
        {
            var xboxItems = new List<ActionCellBaseViewModel>();
            productGuides.Where(x => x.Category == SupportCategory.Xbox).ForEach(item =>
            {
                xboxItems.Add(new CommandActionCellViewModel(item.Title, new RelayCommand<ProductGuide>(ItemTapped),
                    ImageType.CellLinkToInternal, null, null, item, isEnabled: true));
            });

            GroupedList.Add(new GroupedActionCellsViewModel(FeatureResources.ProductSupportXboxLabel, xboxItems));
        }

        if (productGuides.Any(x => x.Category == SupportCategory.PC))
        {
            var pcItems = new List<ActionCellBaseViewModel>();
            productGuides.Where(x => x.Category == SupportCategory.PC).ForEach(item =>
            {
                pcItems.Add(new CommandActionCellViewModel(item.Title, new RelayCommand<ProductGuide>(ItemTapped),
                    ImageType.CellLinkToInternal, null, null, item, isEnabled: true));
            });

            GroupedList.Add(new GroupedActionCellsViewModel(FeatureResources.ProductSupportPcLabel, pcItems));
        }

        if (productGuides.Any(x => x.Category == SupportCategory.NiceToKnow))
        {
            var niceToKnowItems = new List<ActionCellBaseViewModel>();
            // In this section, FAQ entries are kept only when the product type has a usable
            // support link. The Any check above counts entries before this filter, so a NiceToKnow
            // category that holds only a filtered-out FAQ still adds a header with no cells.
            productGuides.Where(x => x.Category == SupportCategory.NiceToKnow).Where(IsNotFaqOrHasLink).ForEach(item =>
            {
                var isExternalLink = item.Type == ProductGuideType.FrequentlyAskedQuestions ||
                                     item.Type == ProductGuideType.Diagrams;
                niceToKnowItems.Add(new CommandActionCellViewModel(item.Title, new RelayCommand<ProductGuide>(ItemTapped),
                    isExternalLink ? ImageType.CellLinkToExternal : ImageType.CellLinkToInternal, null, null, item, isEnabled: true));
            });

            GroupedList.Add(new GroupedActionCellsViewModel(FeatureResources.ProductSupportNiceToKnowLabel, niceToKnowItems));
        }
    }

    /// <summary>
    /// Returns true for every non-FAQ guide; for FAQs it
    /// is true only when the first support link of the product type has a non-empty URL.
    /// </summary>
    private bool IsNotFaqOrHasLink(ProductGuide x)
    {
        if (x.Type != ProductGuideType.FrequentlyAskedQuestions)
        {
            return true;
        }

        // This uses the same lookup as OpenProductSupportLink. It depends on _productInfo, which
        // is set before GenerateLists runs.
        var productType = ProductTypeFactory.GetByProductInfo(_productInfo);
        var supportLink = productType.SupportLinks.FirstOrDefault();
        return !string.IsNullOrEmpty(supportLink?.Url);
    }

    private void ItemTapped(ProductGuide item)
    {
        Navigate(item);
    }

    private void Navigate(ProductGuide item)
    {
        // The video shape is worked out on every tap, but only the default branch uses it.
        var video11 = GetVideoType(_product);
        switch (item.Type)
        {
            // The five explicit cases each publish an analytics message with the guide type name
            // and this page's name before acting. The default case publishes nothing and passes
            // the page name to the navigation call instead.
            case ProductGuideType.FrequentlyAskedQuestions:
                MessengerHub.Publish(new ProductGuideAnalyticsMessageBase(_productInfo,
                    item.Type.ToString(), nameof(ProductGuidePageModel)));
                // FAQ opens the product type's first support link, not a link stored on the guide.
                OpenProductSupportLink();
                break;
            case ProductGuideType.ProductTutorial:
                MessengerHub.Publish(new ProductGuideAnalyticsMessageBase(_productInfo,
                    item.Type.ToString(), nameof(ProductGuidePageModel)));
                // The returned task is not awaited, so Navigate returns before the tutorial setup
                // finishes.
                ProductSetupInitializer.InitializeProductTutorialAsync(_product);
                break;
            case ProductGuideType.ProductOrientation:
                MessengerHub.Publish(new ProductGuideAnalyticsMessageBase(_productInfo,
                    item.Type.ToString(), nameof(ProductGuidePageModel)));
                NavigateToOrientationView();
                break;
            case ProductGuideType.Diagrams:
                MessengerHub.Publish(new ProductGuideAnalyticsMessageBase(_productInfo,
                    item.Type.ToString(), nameof(ProductGuidePageModel)));
                // Diagrams open the guide's own ExternalLink. OpenGuideLink does nothing if that
                // link is empty.
                OpenGuideLink(item.ExternalLink);
                break;
            case ProductGuideType.SpatialSoundArticle:
                MessengerHub.Publish(new ProductGuideAnalyticsMessageBase(_productInfo,
                    item.Type.ToString(), nameof(ProductGuidePageModel)));
                NavigationService.NavigateToSpatialAudioInfoPage();
                break;
            default:
                // Guide types without a case of their own, such as those in the StartHere or
                // Connectivity sections, open a dedicated guide page. That page gets the product
                // info, the guide type and the video shape.
                NavigationService.NavigateToSpecificProductGuide(_productInfo, item.Type, nameof(ProductGuidePageModel), video11);
                break;
        }
    }

    private ArchetypeContentTypes GetVideoType(IProduct product)
    {
        // Products of type S58 or DP3 get square video content; every other product type gets
        // rectangular video.
        if (product.ProductType.Equals(ProductTypeFactory.AllProducts.S58)
            || product.ProductType.Equals(ProductTypeFactory.AllProducts.DP3))
        {
            return ArchetypeContentTypes.VideoSquare;
        }

        return ArchetypeContentTypes.VideoRectangle;
    }

    /// <summary>
    /// Because this method is async void, Navigate cannot await it, and an exception from the
    /// initializer is not returned to the caller.
    /// </summary>
    private async void NavigateToOrientationView()
    {
        await ProductSetupInitializer.InitializeProductOrientationAsync(_product);
    }

    private void Primary()
    {
        // In the onboarding flow, the footer button advances the setup conductor to its next
        // component, passing default(ProductParameter). That task is not awaited.
        if (PrimaryAction == ProductGuidePrimaryActionType.OnboardingFlow)
        {
            SetupConductor.NextComponentAsync(default(ProductParameter));
        }
        else
        {
            // Any other action, such as the Done case, leaves through NavigateToMainTabNoHistory.
            NavigationService.NavigateToMainTabNoHistory();
        }
    }

    private async void OpenProductSupportLink()
    {
        var productType = ProductTypeFactory.GetByProductInfo(_productInfo);
        // Only the first support link of the product type is used. A product type with no links
        // makes the tap do nothing.
        var supportLink = productType.SupportLinks.FirstOrDefault();

        if (supportLink is not null)
        {
            // This checks only that the link object is not null, so the URL is passed on as
            // stored.
            await BrowserService.OpenUrlInBrowserAsync(supportLink.Url, AppBrowserLaunchMode.LaunchUrl);
        }
    }

    private async void OpenGuideLink(string supportLink)
    {
        // A null or empty link returns silently, with no browser launch and no message to the
        // user.
        if (string.IsNullOrEmpty(supportLink))
        {
            return;
        }

        await BrowserService.OpenUrlInBrowserAsync(supportLink, AppBrowserLaunchMode.LaunchUrl);
    }
}
