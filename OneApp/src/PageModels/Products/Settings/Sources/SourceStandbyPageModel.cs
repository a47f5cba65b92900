/*
 * Lets the user choose the source a TV or music remote button starts with, from a radio list of a
 * None entry followed by each source title. Everything arrives as navigation parameters, several
 * as JSON: the jabber id, whether this is the TV list, the current source's content URI, the
 * source items, and the button. With the SupportsMozart capability the button is a configure item
 * updated through RemoteSetup. Otherwise it is a Snapshot, refreshed from the product's snapshot
 * list on load and then reset or persisted through ProductSnapshotManager. Save writes the choice
 * and navigates back one page.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using CommunityToolkit.Mvvm.Input;
using OneApp.Dratedex.Models;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Text;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.RemoteControl;
using OneApp.Core.Models.Product.Snapshot;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.ViewModels.Remote;

namespace OneApp.PageModels.Products.Settings.Sources;

public class SourceStandbyPageModel : ListArchetypeViewModel
{
    public BodyTextViewModel BodyTextVM { get; set; } = new();
    public const string JabberIdKey = "JabberIdKey";
    public const string IsTVListKey = "IsTVListKey";
    public const string ActionButton = "ActionButton";
    public const string SourceItemsKey = "SourceItemsKey";
    public const string SelectedSourceKey = "SelectedSourceKey";
    private readonly IProductList _productList;
    private readonly INavigationService _navigationService;
    private string? _jabberId;
    private IProduct? _product;
    private bool _isMozart;
    private bool _isTvList;
    /// <summary>
    /// Stays empty until the radio selection changes. While empty, saving writes nothing and only
    /// navigates back.
    /// </summary>
    private string _newSourceId = string.Empty;
    private List<RemoteControlConfigureItemViewModel>? _sourceItems;
    /// <summary>
    /// Localized None title. When the selection equals it, saving clears the button's source
    /// instead of assigning one.
    /// </summary>
    private string _none = FeatureResources.GeneralNone;
    /// <summary>
    /// Starts as the content URI passed in. After a radio change it holds the chosen entry's title,
    /// which the save path compares with _none.
    /// </summary>
    private string _selectedSource;
    private Snapshot? _tvButton;
    private Snapshot? _musicButton;
    private RemoteControlConfigureItemViewModel? _tvAction;
    private RemoteControlConfigureItemViewModel? _musicAction;

    public SourceStandbyPageModel(IProductList productList, INavigationService navigationService)
    {
        _productList = productList;
        _navigationService = navigationService;
        PageTitle = FeatureResources.RemoteListChooseSourceAtStartup;
        ListArchetypeType = Core.Models.Enums.ListArchetypeTypesEnum.Radio;
        // CanSave enables the command only when a radio entry is selected. SelectionChanged asks
        // for that to be re-evaluated.
        SaveCommand = new RelayCommand(SaveAsync, CanSave);
        FooterViewModel.UsePrimaryButton(FeatureResources.GeneralSave, SaveCommand);
        FooterViewModel.IsStatic = true;
    }

    public RelayCommand SaveCommand { get; }

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // The parameters are indexed directly, so a missing key throws KeyNotFoundException. Every
        // key read here must be supplied by the caller.
        _jabberId = parameters[JabberIdKey];
        _product = _productList.ResolveByJabberId(_jabberId);
        _isTvList = JsonSerializer.Deserialize<bool>(parameters[IsTVListKey]);
        _selectedSource = parameters[SelectedSourceKey];

        var items = JsonSerializer.Deserialize<List<RemoteControlConfigureItem>>(parameters[SourceItemsKey]);
        // Each deserialized item is copied field by field into a view model, which the rest of the
        // page searches by title, id and content URI.
        _sourceItems = items?.Select(
            x => new RemoteControlConfigureItemViewModel(x.Id, x.Title, x.Subtitle)
            {
                ActionList = x.ActionList,
                NextId = x.NextId,
                ParentId = x.ParentId,
                SupportsReorder = x.SupportsReorder,
                ContentUri = x.ContentUri,
                Enabled = x.Enabled,
                Available = x.Available,
                Category = x.Category,
                CanBeReordered = x.CanBeReordered
            }).ToList();

        _isMozart = _product.ProductType.Capabilities.TypeCapabilities.SupportsMozart;

        var buttonJson = parameters[ActionButton];

        // Four cases: with _isMozart the button JSON becomes the TV or music configure item,
        // otherwise the TV or music Snapshot. Only the field for the chosen list is filled, and
        // the other three stay null.
        if (_isMozart)
        {
            if (_isTvList)
            {
                _tvAction = JsonSerializer.Deserialize<RemoteControlConfigureItemViewModel>(buttonJson);
            }
            else
            {
                _musicAction = JsonSerializer.Deserialize<RemoteControlConfigureItemViewModel>(buttonJson);
            }
        }
        else if (_isTvList)
        {
            _tvButton = JsonSerializer.Deserialize<Snapshot>(buttonJson);
        }
        else
        {
            _musicButton = JsonSerializer.Deserialize<Snapshot>(buttonJson);
        }

        BodyTextVM.Text = FeatureResources.RemoteListReorderBody;

        if (_sourceItems != null)
        {
            // None is placed first, so the list reads None, then the sources in the order they
            // were given.
            var titles = _sourceItems.Select(x => x.Title).ToList().Prepend(_none);
            RadioList = new RadioGroupViewModel(string.Empty);
            // The current source is matched by content URI, and with no match the None entry
            // starts checked. Example: items A and B where only B's ContentUri equals the passed
            // value give None and A unchecked, B checked.
            var selected = _sourceItems.FirstOrDefault(x => x.ContentUri == _selectedSource);
            titles.ForEach(
                x => RadioList.Add(new RadioActionCellViewModel(x, x, x == (selected?.Title ?? FeatureResources.GeneralNone))));
        }

        return base.OnViewInitializedAsync(parameters);
    }

    protected override async Task OnDerivedLoadAsync()
    {
        // Subscribed on load and removed on unload, so selection changes are handled only while
        // the page is shown.
        RadioList.RadioSelectionHasChanged += SelectionChanged;

        if (!_isMozart && _product is DratedexProduct product)
        {
            var snapshotList = await product.ProductSnapshotManager.GetSnapshotListAsync();

            if (snapshotList != null)
            {
                // The deserialized snapshots are replaced by the product's current entries with
                // the same Id. With no match the field becomes null, and a later save that picks a
                // source other than None skips that button.
                _tvButton = snapshotList.FirstOrDefault(x => x.Id == _tvButton?.Id);
                _musicButton = snapshotList.FirstOrDefault(x => x.Id == _musicButton?.Id);
            }
        }

        await base.OnDerivedLoadAsync();
    }

    protected override Task OnDerivedUnloadAsync()
    {
        RadioList.RadioSelectionHasChanged -= SelectionChanged;
        return base.OnDerivedUnloadAsync();
    }

    private void SelectionChanged(object? sender, string e)
    {
        _newSourceId = e;
        // The event value is looked up as a radio item Id, and that item's Title becomes the
        // selected source. The save path finds source items by Title equal to _newSourceId, so the
        // value is expected to match a source title.
        _selectedSource = RadioList.FirstOrDefault(x => x.Id == _newSourceId)!.Title;
        SaveCommand.NotifyCanExecuteChanged();
    }

    private async Task SetSelectedStandbySourceAsync()
    {
        // Nothing is written when no selection change happened or when there is no product.
        if (string.IsNullOrEmpty(_newSourceId)) return;
        if (_product == null) return;

        if (_isTvList)
        {
            // Choosing None clears the slot. The configure-item path sends an empty action for the
            // button's id, and the snapshot path resets the snapshot.
            if (_selectedSource == _none)
            {
                if (_isMozart)
                {
                    await _product.RemoteSetup.UpdateRemoteItemActionAsync(_tvAction?.Id ?? string.Empty, string.Empty);
                }
                else
                {
                    await _product.ProductSnapshotManager.ResetSnapshotAsync(_tvButton);
                }
            }
            else
            {
                if (_isMozart)
                {
                    // For configure items, the chosen source's ContentUri becomes the button
                    // action. The snapshot path below instead stores the source's Id as SourceId
                    // and persists the snapshot.
                    var id = _sourceItems.FirstOrDefault(x => x.Title == _newSourceId)!.ContentUri;
                    await _product.RemoteSetup.UpdateRemoteItemActionAsync(_tvAction?.Id ?? string.Empty, id ?? string.Empty);
                }
                else if (_tvButton != null)
                {
                    _tvButton.SourceId = _sourceItems.FirstOrDefault(x => x.Title == _newSourceId)!.Id;
                    await _product.ProductSnapshotManager.PersistTvOrMusicSnapShotAsync(_tvButton);
                }
            }
        }
        else if (_selectedSource == _none)
        {
            if (_isMozart)
            {
                await _product.RemoteSetup.UpdateRemoteItemActionAsync(_musicAction?.Id ?? string.Empty, string.Empty);
            }
            else
            {
                await _product.ProductSnapshotManager.ResetSnapshotAsync(_musicButton);
            }
        }
        else
        {
            if (_isMozart)
            {
                var id = _sourceItems.FirstOrDefault(x => x.Title == _newSourceId)!.ContentUri;
                await _product.RemoteSetup.UpdateRemoteItemActionAsync(_musicAction?.Id ?? string.Empty, id ?? string.Empty);
            }
            else if (_musicButton != null)
            {
                _musicButton.SourceId = _sourceItems.FirstOrDefault(x => x.Title == _newSourceId)!.Id;
                await _product.ProductSnapshotManager.PersistTvOrMusicSnapShotAsync(_musicButton);
            }
        }
    }

    private async void SaveAsync()
    {
        // The loading scope covers both the write and the navigation back, and ends when the using
        // block is left.
        using (PageLoader.CreateLoadingScope())
        {
            await SetSelectedStandbySourceAsync();
            _navigationService.GoBack(1);
        }
    }

    /// <summary>
    /// True when any radio cell reports a true Value, which includes the entry checked when the
    /// list was built.
    /// </summary>
    private bool CanSave() => RadioList.Any(x => x.Value);
}
