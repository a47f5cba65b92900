/*
 * Shows the product's active listening position as the tile value and lets the user switch, edit,
 * delete or create positions. LoadListeningPositionAsync fetches the positions from the product
 * and matches the active speaker group to one of them. If it finds no usable name, it activates a
 * default position's speaker group. A tap opens a sheet of the named positions, or goes to setup
 * when none exist; a long press opens the editor. The fields _listeningPositions,
 * _activeListeningPosition and _sheetList are shared by the load, sheet, delete and
 * speaker-group-event paths.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.Dialogs;
using OneApp.Controls.ViewModels.SelectableCells;
using OneApp.Controls.ViewModels.Sheets;
using Microsoft.Maui.Graphics;
using OneApp.Application.Services;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Interfaces;
using OneApp.Strings;
using OneApp.Styles;
using static OneApp.Unfinished;
using BackgroundTask = OneApp.Utilities.Threading.BackgroundTask;
#pragma warning disable CA1416

namespace OneApp.ViewModels.ProductControl.Tiles;

internal class ProductControlListeningPositionTileViewModel : ProductControlTileViewModel
{
    /// <summary>
    /// Resolved lazily through the service helper; the value is read only when the delete
    /// confirmation is shown or dismissed.
    /// </summary>
    private readonly Lazy<IDialogManager> _dialogManager;
    /// <summary>
    /// Last list fetched from the product; null until the first load and reset to null after the
    /// "create new" cell is chosen.
    /// </summary>
    private IEnumerable<ListeningPositionInfo> _listeningPositions;
    /// <summary>
    /// Cached sheet group built once by SetSheetList and reused; cleared on unload and after
    /// "create new" so the next tap rebuilds it.
    /// </summary>
    private SelectableCellGroupViewModel _sheetList;
    /// <summary>
    /// Position whose SpeakerGroupId matches the active speaker group, or the one last picked in
    /// the sheet; it drives cell selection and the edit fallback.
    /// </summary>
    private ListeningPositionInfo _activeListeningPosition;

    public ProductControlListeningPositionTileViewModel(IProduct product, int columns) : base(product, columns)
    {
        _dialogManager = ServiceHelper.GetService<Lazy<IDialogManager>>();
        Title = FeatureResources.GeneralListeningPosition;
        ImageTypeIcon = ImageType.ListeningPosition;
    }

    /// <summary>
    /// The load is awaited before the base handler runs, so base logic sees the refreshed Title and
    /// Value.
    /// </summary>
    public override async void OnProductChangedToOnline()
    {
        await LoadListeningPositionAsync();
        base.OnProductChangedToOnline();
    }

    public override async void OnLoad()
    {
        if (Product != null)
        {
            // Paired with the removal in OnUnload, so the handler is attached only while the tile
            // is loaded.
            Product.SpeakerGroup.SpeakerGroupChanged += OnSpeakerGroupChanged;
        }
        await LoadListeningPositionAsync();
        base.OnLoad();
    }

    public override void OnUnload()
    {
        if (Product != null)
        {
            Product.SpeakerGroup.SpeakerGroupChanged -= OnSpeakerGroupChanged;
        }
        // Dropping the cached sheet makes the next tap rebuild it from the current list.
        _sheetList = null;
        base.OnUnload();
    }

    public override async void OnTilePressed(Rect? originBounds = null)
    {
        base.OnTilePressed();

        // When the list is null, Count() yields null and the comparison is false, so a tile that
        // has not loaded yet goes to the setup view.
        if (_listeningPositions?.Count() > 0)
        {
            // OPEN LIST SHEET with listeningpositions
            SetSheetList();
            await ShowSelectSheetListAsync();
        }
        else
        {
            // Navigate to create new listeningposition
            AppServices.Navigation.NavigateToListeningPositionStartSetupView(Product.ProductInfo.JabberId);
        }
    }

    public override void OnTileLongPressed()
    {
        base.OnTileLongPressed();

        // Navigate to listeningposition edit
        NavigateToListeningPositionEdit();
    }

    private async Task LoadListeningPositionAsync()
    {
        if (Product == null)
        {
            return;
        }

        await UpdateListeningPositionList();
        // Not awaited: nameless positions are deleted on the product in the background, while the
        // in-memory list still holds them; SetSheetList filters empty names out anyway.
        BackgroundTask.RunNonBlocking(CleanupNoNameListeningPositions());

        if (_listeningPositions?.Count() > 0)
        {
            var speakerGroup = await Product.SpeakerGroup.GetActiveSpeakerGroupAsync();
            if (speakerGroup != null)
            {
                // Matches by comparing the speaker group id as a string with each position's
                // SpeakerGroupId.
                _activeListeningPosition = _listeningPositions.FirstOrDefault(x => x.SpeakerGroupId == speakerGroup?.Id?.ToString());
                // Fallback chain: the matched position's name, otherwise the group's FriendlyName,
                // otherwise an empty string.
                var speakerGroupName = _activeListeningPosition != null ? _activeListeningPosition.Name : speakerGroup?.FriendlyName ?? string.Empty;
                Value = speakerGroupName;

                // Example: no position matches and the group's FriendlyName is "Default". The
                // product's active position id is looked up, falling back to the first position.
                // Its speaker group is activated, and Value is not changed here.
                if (string.IsNullOrEmpty(speakerGroupName) || (speakerGroupName == "Default" && _activeListeningPosition == null))
                {
                    var defaultId = await Product.ListeningPosition.GetActiveListeningPositionId();

                    var defaultListeningPosition = _listeningPositions.FirstOrDefault(x => x.Id == defaultId?.ToString()) ?? _listeningPositions.FirstOrDefault();
                    if (defaultListeningPosition != null)
                    {
                        await Product.SpeakerGroup.SetActiveSpeakerGroupAsync(defaultListeningPosition.SpeakerGroupId);
                    }
                }

                Title = FeatureResources.GeneralListeningPosition;
            }
        }
        else
        {
            // Title returns to the general label only on the branch above, once positions exist
            // and a speaker group is found.
            Title = "Create new Listening position".DoNotTranslate();
            Value = string.Empty;
        }
    }

    private void SetSheetList()
    {
        // The first call builds the group; later calls take the branch below and refresh the
        // existing cells in place without adding or removing any.
        if (_sheetList == null && _listeningPositions != null)
        {
            // Each distinct, named position becomes a cell carrying its ListeningPositionInfo,
            // with swipe actions for edit and delete. The trailing "create new" cell has no
            // identification object, which is how ShowSelectSheetListAsync recognises it.
            _sheetList = new SelectableCellGroupViewModel(new ObservableCollection<SelectableCellViewModelBase>(
                _listeningPositions.Distinct().Where(x => !string.IsNullOrEmpty(x.Name)).Select(x =>
                    new SelectableActionCellViewModel(x.Name ?? string.Empty, null, null, null, x,
                        new List<SwipeItemViewModel> {
                            new(
                                FontImageEnum.Settings,
                                RalvinexColors.HighlightBlack,
                                new RelayCommand<ListeningPositionInfo>(NavigateToListeningPositionEdit),
                                x
                            ),
                            new(
                                FontImageEnum.Delete,
                                RalvinexColors.HighlightRed,
                                new RelayCommand<ListeningPositionInfo>(PromptDeleteListeningPosition),
                                x,
                                false
                            ),
                        })
                    { IsSelected = x.Id == _activeListeningPosition?.Id })),
            null,
            new SelectableActionCellViewModel(
                FeatureResources.CreateNew,
                FontImageEnum.Create,
                RalvinexColors.RalvinexBlack,
                null,
                null));
            return;
        }

        if (_sheetList?.List != null)
        {
            // Re-marks the active position and picks up renamed positions for cells built earlier.
            foreach (var item in _sheetList.List)
            {
                if (item is SelectableActionCellViewModel selectableActionCellViewModel)
                {
                    if (selectableActionCellViewModel.IdentificationObject is ListeningPositionInfo listeningPositionInfo)
                    {
                        item.IsSelected = listeningPositionInfo.Id == _activeListeningPosition?.Id;
                        selectableActionCellViewModel.CellText = listeningPositionInfo.Name;
                    }
                }
            }
        }

    }

    private async Task ShowSelectSheetListAsync()
    {
        if (_sheetList != null && Product != null)
        {
            // The sheet uses the tile's current Title as its heading.
            var model = new HeroListSheetModel(Title, null, null, new List<SelectableCellGroupViewModel> { _sheetList }, FeatureResources.SwipeToEdit);

            var selected = await SheetManager.DisplayHeroListSheetAsync(model);
            if (selected != null)
            {
                if (selected.IdentificationObject is ListeningPositionInfo listeningPosition)
                {
                    // The product is told first; local state and Value are updated only after
                    // activation completes.
                    await Product.ListeningPosition.ActivateListeningPositionAsync(listeningPosition.Id);
                    _activeListeningPosition = listeningPosition;
                    Value = listeningPosition?.Name ?? string.Empty;
                }
                else // create new button was pressed
                if (selected.IdentificationObject == null)
                {
                    // With both caches null, later taps go to setup until a load or online event
                    // fetches the list again.
                    AppServices.Navigation.NavigateToListeningPositionStartSetupView(Product.ProductInfo.JabberId);
                    _sheetList = null;
                    _listeningPositions = null;
                }
            }
        }
    }

    /// <summary>
    /// A long press passes no argument, so the active position is edited; swipe commands pass their
    /// cell's position. Nothing happens without a serial.
    /// </summary>
    private void NavigateToListeningPositionEdit(ListeningPositionInfo listeningPosition = null)
    {
        if (Product?.ProductInfo?.Serial != null)
        {
            AppServices.Navigation.NavigateToListeningPositionEdit(Product.ProductInfo.Serial, listeningPosition?.Id ?? _activeListeningPosition?.Id, false);
        }
    }

    /// <summary>
    /// Builds a confirmation dialog. Its destructive button passes the position to
    /// DeleteListeningPosition, and cancel only dismisses the dialog.
    /// </summary>
    private async void PromptDeleteListeningPosition(ListeningPositionInfo listeningPosition)
    {
        var viewModel = new AppDialogViewModel(FeatureResources.GeneralConfirmDelete, true)
        {
            IsVisible = true,
            FeatureFontIcon = FontImageEnum.Trash,
        };
        viewModel.DescriptionTextVM.Text = FeatureResources.DeleteListeningPositionPrompt;
        viewModel.DestructiveButtonViewModel.Text = FeatureResources.AppNotificationButtonDelete;
        viewModel.DestructiveButtonViewModel.Command = new RelayCommand<ListeningPositionInfo>(DeleteListeningPosition);
        viewModel.DestructiveButtonViewModel.CommandParameter = listeningPosition;
        viewModel.SecondaryButtonViewModel.Text = FeatureResources.GeneralCancel;
        viewModel.SecondaryButtonViewModel.Command = new RelayCommand(DismissSheetAsync);
        await _dialogManager.Value.DisplayNofiticationAsDialogAsync(viewModel);
    }

    private async void DeleteListeningPosition(ListeningPositionInfo listeningPosition)
    {
        // The dialog is closed before the deletion, whatever the outcome.
        await _dialogManager.Value.DismissAsync();

        if (Product != null && listeningPosition != null)
        {
            await Product.ListeningPosition.DeleteListeningPositionAsync(listeningPosition.Id);

            // The cell is found by reference equality of its identification object;
            // _listeningPositions itself is left unchanged.
            var item = _sheetList?.List?.FirstOrDefault(x => x is SelectableActionCellViewModel sacvm && sacvm.IdentificationObject == listeningPosition);
            if (_sheetList != null && item != null)
            {
                _sheetList?.List?.Remove(item);
            }
        }
    }

    private async void DismissSheetAsync()
    {
        await _dialogManager.Value.DismissAsync();
    }

    private async Task CleanupNoNameListeningPositions()
    {
        if (_listeningPositions != null)
        {
            // Positions with a null or empty name are deleted one at a time, each awaited before
            // the next.
            foreach (var item in _listeningPositions)
            {
                if (string.IsNullOrEmpty(item.Name) && Product != null)
                {
                    await Product.ListeningPosition.DeleteListeningPositionAsync(item.Id);
                }
            }
        }
    }

    private async Task UpdateListeningPositionList()
    {
        if (Product != null)
        {
            _listeningPositions = await Product.ListeningPosition.GetAllListeningPositionsAsync();
        }
    }

    private void OnSpeakerGroupChanged(object sender, SpeakerGroupInfo e)
    {
        // Finds the position bound to the new speaker group; if none matches, Value and the active
        // position stay as they were.
        var speakerGroupName = _listeningPositions?.FirstOrDefault(x => x.SpeakerGroupId == e.Id);

        if (speakerGroupName != null)
        {
            Value = speakerGroupName.Name;
            _activeListeningPosition = speakerGroupName;
        }
    }
}
