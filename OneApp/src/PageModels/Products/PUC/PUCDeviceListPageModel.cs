/*
 * Loads PUC records from the repository, shows them as a searchable radio list and, on continue,
 * installs the chosen record on the product. It then writes the record's file name and display
 * name into the shared source setting before moving to the next setup step. Product and setting
 * come from SetupConductor.Parameters when the view initializes. The full radio list is built
 * once, and search only changes which items are visible, at most 30 at a time. The search handler
 * is attached on load and removed on unload.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Cloud;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.FormField;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product.PUC;
using OneApp.Helpers.Product;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using System.Windows.Input;

namespace OneApp.PageModels.Products.PUC;

public class PUCDeviceListPageModel : ListArchetypeViewModel
{
    private readonly IRepository _repository;
    private IProduct _product;
    private PUCSourceSetting _setting;
    /// <summary>
    /// Holds every fetched record, so the selected radio's Id can be mapped back to its record in
    /// Next.
    /// </summary>
    private List<PUCRecord> _allPUCRecords = [];
    /// <summary>
    /// Holds one radio per record and keeps its selection state even while a search hides the item.
    /// </summary>
    private List<RadioActionCellViewModel> _allRadioItems = [];
    /// <summary>
    /// Holds the visible subset after the search filter and the 30-item cap.
    /// </summary>
    private List<RadioActionCellViewModel> _radioItems = [];
    
    public PUCDeviceListPageModel(IRepository repository)
    {
        _repository = repository;
        PageTitle = FeatureResources.GeneralConnectedDevice;
        SearchEntryViewModel = new EntryInputViewModel()
        {
            IgnoreFocusEvents = true,
            Placeholder = FeatureResources.GeneralSearchForDevice
        };
        ListArchetypeType = ListArchetypeTypesEnum.Search;
        FooterViewModel.IsStatic = true;
        FooterViewModel.UsePrimaryButton(FeatureResources.GeneralContinue, new RelayCommand(Next), false);
    }
    public override BackButtonTypesEnum BackButtonType => BackButtonTypesEnum.BackArrow;

    public EntryInputViewModel SearchEntryViewModel { get; }
    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        _product = SetupConductor.Parameters.Product;
        _setting = SetupConductor.Parameters.PUCSourceSetting;

        using var loader = PageLoader.CreateLoadingScope();
        _allPUCRecords = await _repository.GetPUCRecordsAsync();

        // Each radio's Id is the record's AbsoluteUrl, and its title is TradeName and TypeNumber
        // joined by one space.
        _allRadioItems = _allPUCRecords.Select(x => new RadioActionCellViewModel(x.AbsoluteUrl, x.TradeName + " " + x.TypeNumber)).ToList();
        foreach (var item in _allRadioItems)
        {
            // PucFile holds only the file-name part of a URL (see Next), so a substring test
            // matches it against the full URL held in Id.
            if (_setting?.PUCSetting?.PucFile is { } pucFile)
            {
                item.Value = item.Id?.Contains(pucFile) ?? false;
            }
        }

        //move selected item to top
        var activeRadios = _allRadioItems.OrderBy(x => !x.Value).ToList();
        RadioList = new("", null, items: null);
        RadioList.AddItemRange(activeRadios);
        RadioList.RadioSelectionHasChangedCommand = new Command<RadioActionCellViewModel>(RadioSelectionChanged);

        // Must run after RadioList is created, because the filter weaves its result into
        // RadioList.
        FilterPUCRecords();
        // Continue starts enabled only when a stored file matched an item above.
        CheckCanProceed();
    }

    private void RadioSelectionChanged(RadioActionCellViewModel radioCell)
    {
        // Any selection change enables continue, and nothing here disables it again.
        FooterViewModel.Primary.IsEnabled = true;
    }

    protected override Task OnDerivedLoadAsync()
    {
        SearchEntryViewModel.ValueChanged += OnSearchTextChanged;

        return base.OnDerivedLoadAsync();
    }

    protected override Task OnDerivedUnloadAsync()
    {
        SearchEntryViewModel.ValueChanged -= OnSearchTextChanged;

        return base.OnDerivedUnloadAsync();
    }

    private void OnSearchTextChanged(object sender, InputEventArgs e)
    {
        FilterPUCRecords();
    }

    private void CheckCanProceed()
    {
        FooterViewModel.Primary.IsEnabled = _allRadioItems.Any(x => x.Value);
    }

    private async void Next()
    {
        // Checks the visible items first, then the full list, so a selection hidden by the current
        // search still counts.
        var selectedItem = _radioItems.FirstOrDefault(x => x.Value) ?? _allRadioItems.FirstOrDefault(x => x.Value);

        // Records are matched by AbsoluteUrl because that is the radio Id.
        var selectedRecord = _allPUCRecords.FirstOrDefault(x => x.AbsoluteUrl == selectedItem!.Id);
        if (selectedRecord != null && _product != null)
        {
            using var loader = PageLoader.CreateLoadingScope();

            var recordInstaller = new PUCRecordInstaller(_product);
            // If installation fails, the setting is left unchanged and the flow does not advance.
            if (!await recordInstaller.InstallRecordAndWaitAsync(selectedRecord.RecordId))
            {
                _logger.Warn($"Failed installing record id, id={selectedRecord.RecordId}");
                return;
            }
        }
        if (_setting != null && _product != null)
        {
            var selectedRadio = _allPUCRecords.FirstOrDefault(x => x.AbsoluteUrl == selectedItem?.Id);

            // Only the file-name part of the URL is stored; for example, a URL ending in
            // "/files/abc.puc" gives "abc.puc", which the substring match at initialization finds
            // again.
            _setting.PUCSetting!.PucFile = Path.GetFileName(selectedRadio!.AbsoluteUrl);
            _setting.DisplayName = selectedRadio.TradeName + " " + selectedRadio.TypeNumber; 
            SetupConductor.Parameters.PUCSourceSetting = _setting;
            await SetupConductor.NextComponentAsync();
        }
    }

    private static readonly ILogger _logger = LoggerFactory.CreateLogger("PUCDeviceListPageModel");

    private void FilterPUCRecords()
    {
        var searchText = SearchEntryViewModel.Value;

        // Empty or whitespace-only text shows every item; otherwise matching is a case-insensitive
        // substring test on the title.
        var radioItems = string.IsNullOrWhiteSpace(searchText)
            ? _allRadioItems
            : _allRadioItems.Where(x => x.Title?.Contains(searchText, StringComparison.OrdinalIgnoreCase) ?? false).ToList();

        _radioItems = radioItems.Take(30).ToList();

        // Items in RadioList are matched to the filtered list by Id.
        RadioList.Weave(_radioItems, (x, y) => x.Id == y.Id, false);
    }
}
