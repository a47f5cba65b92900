/*
 * Renders a product's control screen inside a scroll page: a four-column grid of tiles above a
 * stack of setting links. Both are built from the page model's Tiles and Links collections and
 * kept in step through their change events. Tiles are built in the constructor and each is loaded
 * as it is placed. Links are built the first time the view becomes visible, and only those that
 * pass their own should-load check are shown. Tiles share one message controller whose text goes
 * to the header while the view is loaded, and a change of selected product clears messages and
 * cards before loading the new product's card in the background.
 */
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controllers;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.ProductControl;
using OneApp.Core.Models.ProductControl;
using OneApp.Logging;
using OneApp.PageModels.ProductControl;
using OneApp.Utilities.Threading;
using OneApp.Views.ProductControl;
using OneApp.Views.ProductControl.Tiles;
using OneApp.Views.ProductControl.Tiles.Base;
using OneApp.ViewModels.ProductControl.Links.Base;
using OneApp.ViewModels.ProductControl.Tiles;
using OneApp.ViewModels.ProductControl.Tiles.Base;
using System.Collections.Specialized;

namespace OneApp.Pages.ProductControl;

public class ProductControlPage : ProductControlScrollPage
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductControlPage));
    private const double TileHeight = 64;

    private readonly ProductControlPageModel _viewModel;
    private readonly StackLayout _scrollContentStack = new();
    private readonly Grid _grid = new();
    private readonly StackLayout _settingsStack = new();
    /// <summary>
    /// Pairs each placed tile view with its view model, in placement order, so reset and unload can
    /// reach both.
    /// </summary>
    private readonly List<(ProductControlTileBase tile, ProductControlTileBaseViewModel viewModel)> _tiles = [];
    private readonly List<(ActionCellBase cell, IProductControlActionBase link)> _links = [];

    /// <summary>
    /// Grid cursor: -1 means no row exists yet, so the first tile always opens row 0;
    /// _currentColumn is the next free column (0 to 4) in the current row.
    /// </summary>
    private int _currentRow = -1;
    private int _currentColumn;
    /// <summary>
    /// Starts true so the first OnViewLoading does not load tiles again, since AddTile already
    /// calls OnLoad when placing them; OnViewUnloading sets it false so the next load reloads
    /// everything.
    /// </summary>
    private bool _initedPage = true;
    /// <summary>
    /// Gates the link change handler; until the first GenerateSettingsAsync starts, collection
    /// events are ignored because that pass reads the whole Links collection.
    /// </summary>
    private bool _isSettingsInited;
    /// <summary>
    /// Gates the tile change handler in the same way; GenerateGrid sets it after reading the whole
    /// Tiles collection.
    /// </summary>
    private bool _isTilesInited;
    /// <summary>
    /// Serialises AddTile so the row and column cursor and the grid stay consistent if tiles are
    /// added from more than one path.
    /// </summary>
    private readonly Lock _addTileLock = new();

    private ProductControlCardView _cardContainer = new();
    private ProductControlMessageController _productMessageController = new();
    private List<IDisposable> _productDisposeables = [];
    private List<IDisposable> _disposables = [];

    public ProductControlPage(ProductControlPageModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;

        _viewModel.Tiles.CollectionChanged += OnTileCollectionChanged;
        _viewModel.Links.CollectionChanged += OnLinkCollectionChanged;

        _scrollContentStack.Spacing = 0;
        SetContent(_scrollContentStack);

        SetupCardController();
        // The grid is added to the scroll stack before the settings stack, so tiles appear above
        // the links.
        SetupGrid();
        SetupSettingsStack();
        GenerateGrid();

        _viewModel.SelectedProductBehavior.Subscribe(ProductChanged);
    }

    protected override void OnViewLoading()
    {
        if (!_initedPage)
        {
            foreach (var tile in _tiles)
            {
                LoadTile(tile.tile);
            }
            foreach (var link in _viewModel.Links)
            {
                link.OnLoad();
            }

            BackgroundTask.RunNonBlocking(CheckCardsAsync());
        }

        _initedPage = true;

        // This subscription is created on every load and disposed in OnViewUnloading, so the
        // header only follows tile messages while the page is loaded.
        _disposables.Add(_productMessageController.TextBehavior.Subscribe(OnMessageChanged));

        base.OnViewLoading();
    }

    protected override void OnViewUnloading()
    {
        // Marks the page so the next OnViewLoading reloads tiles and links and rechecks the card.
        _initedPage = false;

        foreach (var disposable in _disposables)
        {
            disposable.Dispose();
        }
        _disposables.Clear();

        foreach (var tile in _tiles)
        {
            tile.tile.OnUnload();
        }
        foreach (var link in _viewModel.Links)
        {
            link.OnUnload();
        }

        base.OnViewUnloading();
    }

    protected override async void OnViewLoadedAndVisible()
    {
        PerfTrace.TimeMark("BOOT", "Product control loaded");

        // The flag is set before the await, so link collection changes that arrive during
        // generation are handled by OnLinkCollectionChanged.
        if (!_isSettingsInited)
        {
            _isSettingsInited = true;
            await GenerateSettingsAsync();
        }

        base.OnViewLoadedAndVisible();
    }

    private void UnloadProduct()
    {
        foreach (var disposeable in _productDisposeables)
        {
            disposeable.Dispose();
        }
        _productDisposeables.Clear();
    }

    private async Task LoadProductAsync(IProduct product)
    {
        _cardContainer.LoadProduct(product);
        await CheckCardsAsync();
    }

    private async Task CheckCardsAsync()
    {
        await _cardContainer.CheckIfCardShouldBeShown();
    }

    private void ProductChanged(IProduct? product)
    {
        // Clears everything tied to the previous product first; a null product leaves the page
        // cleared with no card loaded.
        UnloadProduct();
        _productMessageController.Clear();
        _cardContainer.ClearCards();

        if (product != null)
        {
            BackgroundTask.RunNonBlocking(LoadProductAsync(product));
            BackgroundTask.RunNonBlocking(ShowIssueDialogForH100AndIphone17());
        }
    }

    private async Task ShowIssueDialogForH100AndIphone17()
    {
        try
        {
            // Waits one second before asking the page model for the dialog; because the task is
            // started without being awaited, errors are logged here instead of being rethrown.
            await Task.Delay(1000);
            await _viewModel.TemporaryH100iPhone17IssueDialog();
        }
        catch (Exception exception)
        {
            _logger.Error(exception, $"Error when showing sheet for iPhone 17/H100 issue: {exception.Message}");
        }
    }

    private void OnMessageChanged(string message)
    {
        HeaderView?.InfoView.SetText(message);
    }

    private void OnTileCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        if (!_isTilesInited)
        {
            return;
        }

        // Grid and tile changes are posted to the main thread because they touch the UI.
        MainThread.BeginInvokeOnMainThread(() =>
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    if (e?.NewItems != null)
                    {
                        foreach (ProductControlTileBaseViewModel newItem in e.NewItems)
                        {
                            AddTile(newItem);
                        }

                        // Height is recalculated once after the whole batch is placed, not per
                        // tile.
                        SetTileHeightFromRows();
                    }
                    break;

                case NotifyCollectionChangedAction.Reset:
                    // Reset unloads both the view model and the view of each placed tile before
                    // the grid is emptied.
                    foreach ((ProductControlTileBase tile, ProductControlTileBaseViewModel viewModel) tile in _tiles)
                    {
                        tile.viewModel.OnUnload();
                        tile.tile.OnUnload();
                    }

                    // Cursor returns to -1 so the next added tile opens a fresh row 0.
                    _currentRow = -1;
                    _currentColumn = 0;
                    _tiles.Clear();
                    _grid.RowDefinitions.Clear();
                    _grid.Children.Clear();
                    break;
            }
        });
    }

    private async void OnLinkCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        if (!_isSettingsInited)
        {
            return;
        }

        switch (e.Action)
        {
            case NotifyCollectionChangedAction.Add:
                if (e?.NewItems != null)
                {
                    foreach (IProductControlActionBase link in e.NewItems)
                    {
                        await AddLinkAsync(link);
                    }
                }

                break;

            case NotifyCollectionChangedAction.Reset:
                // View models are unloaded at once on the calling thread, while clearing the cells
                // and the record is posted to the main thread.
                foreach (var (_, viewModel) in _links)
                {
                    viewModel.OnUnload();
                }

                MainThread.BeginInvokeOnMainThread(() =>
                {
                    _links.Clear();
                    _settingsStack.Children.Clear();
                });
                break;
        }
    }

    private void SetupCardController()
    {
        // Card container starts hidden and transparent; its own card check decides later whether
        // it is shown.
        _cardContainer.IsVisible = false;
        _cardContainer.Opacity = 0;

        _cardContainer.IsCardShown = HeaderView!.HasShownCard;
        HeaderView?.AddViewOnInfoPart(_cardContainer);
    }

    private void SetupGrid()
    {
        _grid.Margin = new Thickness(16, 0);
        _grid.RowSpacing = 8;
        _grid.ColumnSpacing = 8;

        // Four equal-width columns; a tile's Columns value is the number of them it spans.
        _grid.ColumnDefinitions = new ColumnDefinitionCollection()
        {
            new ColumnDefinition(),
            new ColumnDefinition(),
            new ColumnDefinition(),
            new ColumnDefinition()
        };

        _scrollContentStack.Children.Add(_grid);
    }

    private void SetupSettingsStack()
    {
        _settingsStack.Spacing = 0;
        _settingsStack.Margin = new Thickness(0, 8, 0, 12);

        _scrollContentStack.Children.Add(_settingsStack);
    }

    private void GenerateGrid()
    {
        foreach (var tile in _viewModel.Tiles)
        {
            AddTile(tile);
        }

        SetTileHeightFromRows();
        _isTilesInited = true;
    }

    private void AddTile(ProductControlTileBaseViewModel tileViewModel)
    {
        using (_addTileLock.EnterScope())
        {
            tileViewModel.MessageController = _productMessageController;

            // The first matching case wins; a view model matching none of them yields null and is
            // not placed.
            ProductControlTileBase? tile = tileViewModel switch
            {
                ProductControlGamingSoundModesTileViewModel gsTileViewModel => new ProductControlGamingSoundModesTile(gsTileViewModel),
                ProductControlTileViewModel regularTileViewModel => new ProductControlTile(regularTileViewModel),
                ProductControlDirectivityTileViewModel directivityTileViewModel => new ProductControlDirectivityHeroTile(directivityTileViewModel),
                ProductControlANCHeroTileViewModel ancHeroTileViewModel => new ProductControlANCHeroTile(ancHeroTileViewModel),
                ProductControlSliderTileViewModel sliderTileViewModel => new ProductControlSliderTile(sliderTileViewModel),
                ProductControlFavouriteTileViewModel favouriteTileViewModel => new ProductControlFavouriteTile(favouriteTileViewModel),
                ProductControlShapeSoundModesTileViewModel shapeSoundModesModel => new ProductControlShapeSoundModesTile(shapeSoundModesModel),
                ProductControlEdgeDirectivityTileViewModel edgeDirectivityVM => new ProductControlEdgeDirectivityTile(edgeDirectivityVM),
                ProductControlAdvancedANCTileViewModel advancedANCTileViewModel => new ProductControlAdvancedANCTile(advancedANCTileViewModel),
                ProductControlZaldelioVolumeTileViewModel zaldelioVolumeTileViewModel => new ProductControlVolumeSliderTile(zaldelioVolumeTileViewModel),
                ProductControlTVStandTileViewModel tvStandViewModel => new ProductControlTVStandTile(tvStandViewModel),
                _ => null
            };

            if (tile == null)
            {
                _logger.Warn("Couldn't find a tile view matching tile viewmodel");
                return;
            }

            // Only a view model with a matching view is recorded, so the unload loops reach both
            // its view and its view model.
            _tiles.Add((tile!, tileViewModel));

            // Opens a new row when none exists or the tile would overflow four columns; e.g. tiles
            // of width 2, 2 and 4 fill row 0 at columns 0 and 2, then 4 + 4 > 4 moves the third to
            // row 1, column 0.
            if (_currentRow == -1 || _currentColumn + tileViewModel.Columns > 4)
            {
                ++_currentRow;
                _currentColumn = 0;
                _grid.RowDefinitions.Add(new RowDefinition() { Height = TileHeight });
            }

            _grid.Add(tile, _currentColumn, _currentRow);
            Grid.SetColumnSpan(tile, tileViewModel.Columns);
            _currentColumn += tileViewModel.Columns;
            
            // Each tile is loaded as soon as it is placed, which is why the first OnViewLoading
            // skips reloading.
            tile!.OnLoad();
        }
    }

    private async Task GenerateSettingsAsync()
    {
        foreach (var actionLink in _viewModel.Links)
        {
            await AddLinkAsync(actionLink);
        }
    }

    private async Task AddLinkAsync(IProductControlActionBase linkViewModel)
    {
        // A link whose check returns false gets neither a cell nor an OnLoad call.
        if (!await linkViewModel.OnCheckIfShouldLoad())
        {
            return;
        }

        ActionCellBase? actionCell = linkViewModel switch
        {
            ProductControlCommandLinkBaseViewModel commandViewModel => new CommandActionCell()
            {
                Margin = new Thickness(16, 4),
                CornerRadius = 12,
                BindingContext = commandViewModel
            },
            ProductControlSwitchLinkBaseViewModel switchViewModel => new SwitchActionCell()
            {
                Margin = new Thickness(16, 4),
                CornerRadius = 12,
                BindingContext = switchViewModel
            },
            _ => null
        };

        // A link that matches no cell type is not shown but still has OnLoad called below.
        if (actionCell == null)
        {
            _logger.Warn("Couldn't find a link view that match viewmodel");
        }
        else
        {
            // Adding the cell and recording it are posted together to the main thread, so OnLoad
            // on the next line can run before the cell appears.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                _settingsStack.Children.Add(actionCell);
                _links.Add((actionCell, linkViewModel));
            });
        }

        linkViewModel.OnLoad();
    }

    private void LoadTile(ProductControlTileBase tile)
    {
        tile?.OnLoad();
    }

    private void SetTileHeightFromRows()
    {
        // Each row takes 72 (TileHeight 64 plus the 8 row spacing), plus 8 extra; with _currentRow
        // at 1 (two rows) the height is 2 × 72 + 8 = 152, and with no rows (-1) it is 8.
        SetTileHeight(((_currentRow + 1) * 72) + 8);
    }
}
