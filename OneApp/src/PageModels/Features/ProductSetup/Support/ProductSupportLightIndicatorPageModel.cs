/*
 * Builds the light-indicator troubleshooting screen: a row of filter buttons above a table of
 * indicator behaviours and their meanings. On view initialization it first asks the product guide
 * for light-indicator data. When that data has entries, the buttons and rows come from it, and
 * every button goes through SelectFilterCommand by its position. Otherwise it falls back to fixed
 * per-colour lists, with a separate set and an extra Green button for products whose capabilities
 * report SupportsMozart. In both paths the selected button is marked by matching its text, and the
 * base table initialization runs last.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Factories;
using OneApp.Application.Providers.ProductGuide;
using OneApp.Core.Enums;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Services.Backstage;
using OneApp.Core.Models.Product;
using OneApp.Extensions;
using OneApp.ViewModels.Cells;
using OneApp.ViewModels.Common;
using OneApp.Strings;
using OneApp.Utilities.Extensions;

namespace OneApp.PageModels.Features.ProductSetup.Support;

/// <summary>
/// Represents a product support page model that displays troubleshooting information.
/// </summary>
public class ProductSupportLightIndicatorPageModel : ProductSupportTablePageModel
{
    /// <summary>
    /// Navigation key whose value is parsed into ProductInfo; the base initialization that runs
    /// afterwards reads its own keys from the same dictionary.
    /// </summary>
    public const string ParameterKey = "ParameterKey";

    /// <summary>
    /// To ready faster with page initialization we save the lists of light info we use.
    /// as we ready all dictionaries at first initialization.
    /// </summary>
    private List<TableViewModel> _whiteLightInformation;
    private List<TableViewModel> _blueLightInformation;
    private List<TableViewModel> _redLightInformation;
    private List<TableViewModel> _amberLightInformation;
    private List<TableViewModel> _greenLightInformation;
    /// <summary>
    /// Filled only when the product guide supplies light data. SelectFilter reads it by the index
    /// of the tapped button in Filters, so entry n must hold the rows for button n; with three
    /// guide entries, tapping the second button shows entry 1.
    /// </summary>
    private List<(string withName, List<TableViewModel> lightInformation)> _lightInfo;

    /// <summary>
    /// Starts as the four fixed colour buttons with White selected. The guide path replaces the
    /// whole list, while the SupportsMozart fallback appends Green to this same list.
    /// </summary>
    private List<TableFilterButtonCellViewModel> _filters;
    private List<TableViewModel> _informationList;
    private ProductInfo _productInfo;

    /// <summary>
    /// The commands are created first because the default filter buttons capture them when they are
    /// constructed.
    /// </summary>
    public ProductSupportLightIndicatorPageModel()
    {
        PageTitle = FeatureResources.ProductSupportLightIndicatorHeader;

        WhiteCommand = new(White);
        BlueCommand = new(Blue);
        RedCommand = new(Red);
        AmberCommand = new(Amber);
        GreenCommand = new(Green);
        SelectFilterCommand = new(SelectFilter);

        _filters =
        [
            new TableFilterButtonCellViewModel(FeatureResources.ProductSupportLightIndicatorWhite, WhiteCommand, isSelected: true),
            new TableFilterButtonCellViewModel(FeatureResources.ProductSupportLightIndicatorBlue, BlueCommand, isSelected: false),
            new TableFilterButtonCellViewModel(FeatureResources.ProductSupportLightIndicatorRed, RedCommand, isSelected: false),
            new TableFilterButtonCellViewModel(FeatureResources.ProductSupportLightIndicatorAmber, AmberCommand, isSelected: false)
        ];
    }

    /// <summary>
    /// These three share names with base class properties and hide them; they return fixed resource
    /// texts, independent of what the base initialization assigns to its own.
    /// </summary>
    public string BodyText => FeatureResources.ProductSupportLightIndicatorBody;

    public string HeaderFirstColumn => FeatureResources.ProductSupportLightIndicatorAction;

    public string HeaderSecondColumn => FeatureResources.ProductSupportLightIndicatorMeaning;

    public List<TableViewModel> InformationList
    {
        get => _informationList;
        private set => Set(ref _informationList, value);
    }

    /// <summary>
    /// Hides the base ProductInfo; this one is filled from ParameterKey, while the base fills its
    /// own from its product key.
    /// </summary>
    public ProductInfo ProductInfo
    {
        get => _productInfo;
        private set => Set(ref _productInfo, value);
    }

    public List<TableFilterButtonCellViewModel> Filters
    {
        get => _filters;
        private set => Set(ref _filters, value);
    }

    public RelayCommand WhiteCommand { get; }
    public RelayCommand BlueCommand { get; }
    public RelayCommand RedCommand { get; }
    public RelayCommand AmberCommand { get; }
    public RelayCommand GreenCommand { get; }
    public RelayCommand<TableFilterButtonCellViewModel> SelectFilterCommand { get; }

    /// <summary>
    /// The guide is looked up from the product type of the parsed ProductInfo with the
    /// LightIndicator guide type. A null or empty LightInformationList sends control to the
    /// built-in lists.
    /// </summary>
    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        ProductInfo = ParseNavigationParameter<ProductInfo>(parameters, ParameterKey);
        var lightInfo = ProductGuideMapper.GetProductGuideFromType(ProductTypeFactory.GetByProductInfo(ProductInfo), OneApp.Core.Models.Enums.ProductGuideType.LightIndicator).LightInformationList;
        if (lightInfo != null && lightInfo.Any())
        {
            _lightInfo = lightInfo.ToTableViewModelGroupList();
            // One button per guide entry, labelled with its symbol; only the first (i == 0) starts
            // selected, which matches the rows loaded on the next line.
            Filters = lightInfo.Select((l, i) => new TableFilterButtonCellViewModel(l.symbol, SelectFilterCommand, i == 0)).ToList();
            InformationList = lightInfo[0].contentList.ToTableViewModelList();
        }
        else
        {
            // Products that support Mozart get five colour lists, with white taken from the Paris
            // list. Other products get four and leave the green list null, and no Green button
            // exists for them.
            if (ProductTypeFactory.GetByProductInfo(ProductInfo).Capabilities.TypeCapabilities.SupportsMozart)
            {
                // Adding to the existing list does not go through the Filters setter, so no change
                // notification for Filters is raised here.
                _filters.Add(new TableFilterButtonCellViewModel(FeatureResources.ProductSupportLightIndicatorGreen, GreenCommand, isSelected: false));
                _whiteLightInformation = ProductGuideInformation.LightParisIndicatorWhiteList.ToTableViewModelList();
                _blueLightInformation = ProductGuideInformation.LightMozartIndicatorBlueList.ToTableViewModelList();
                _redLightInformation = ProductGuideInformation.LightMozartIndicatorRedList.ToTableViewModelList();
                _amberLightInformation = ProductGuideInformation.LightMozartIndicatorAmberList.ToTableViewModelList();
                _greenLightInformation = ProductGuideInformation.LightIndicatorGreenList.ToTableViewModelList();
            }
            else
            {
                _whiteLightInformation = ProductGuideInformation.LightIndicatorWhiteList.ToTableViewModelList();
                _blueLightInformation = ProductGuideInformation.LightIndicatorBlueList.ToTableViewModelList();
                _redLightInformation = ProductGuideInformation.LightIndicatorRedList.ToTableViewModelList();
                _amberLightInformation = ProductGuideInformation.LightIndicatorAmberList.ToTableViewModelList();
            }

            // White is preselected in the constructor, so its rows are shown first to match.
            InformationList = _whiteLightInformation;
        }

        return base.OnViewInitializedAsync(parameters);
    }

    /// <summary>
    /// The colour commands are bound to buttons only in the fallback path. Each one marks its
    /// button selected by text and swaps in the list prepared for that colour.
    /// </summary>
    private void White()
    {
        UpdateSelectedFilter(FeatureResources.ProductSupportLightIndicatorWhite);
        InformationList = _whiteLightInformation;
    }

    private void Blue()
    {
        UpdateSelectedFilter(FeatureResources.ProductSupportLightIndicatorBlue);
        InformationList = _blueLightInformation;
    }

    private void Red()
    {
        UpdateSelectedFilter(FeatureResources.ProductSupportLightIndicatorRed);
        InformationList = _redLightInformation;
    }

    private void Amber()
    {
        UpdateSelectedFilter(FeatureResources.ProductSupportLightIndicatorAmber);
        InformationList = _amberLightInformation;
    }

    private void Green()
    {
        UpdateSelectedFilter(FeatureResources.ProductSupportLightIndicatorGreen);
        InformationList = _greenLightInformation;
    }

    /// <summary>
    /// Bound to the buttons built from the guide. The rows and selection stay unchanged for a
    /// filter not found in Filters (index -1), an index past the end of _lightInfo, or a call made
    /// when no guide data was loaded.
    /// </summary>
    private void SelectFilter(TableFilterButtonCellViewModel filter)
    {
        var index = Filters.IndexOf(filter);
        if (index < 0 || _lightInfo == null || index >= _lightInfo.Count)
        {
            return;
        }

        UpdateSelectedFilter(filter.Text);
        InformationList = _lightInfo[index].lightInformation;
    }

    /// <summary>
    /// Selection goes by text: every button whose Text equals filterText is selected and all others
    /// are cleared, so two buttons with identical text would both be marked.
    /// </summary>
    private void UpdateSelectedFilter(string filterText)
    {
        foreach (var filter in Filters)
        {
            filter.IsSelected = filter.Text == filterText;
        }
    }
}
