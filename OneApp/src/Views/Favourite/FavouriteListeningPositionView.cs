/*
 * Shows the listening positions as selectable tiles under a header and keeps one selected position
 * id in sync with the sheet view model through a two-way binding. The tiles are loaded
 * asynchronously after construction. A selection that is already set when a tile is created is
 * applied at that point, and a later one arrives through the property-changed callback. Tapping a
 * tile deselects all the others and writes its id, or writes null when the tap turned the tile
 * off.
 */
using OneApp.Controls.Views.Text;
using OneApp.Strings;
using OneApp.ViewModels.Sheet;

namespace OneApp.Views.Favourite;

internal class FavouriteListeningPositionView : Grid
{
    /// <summary>
    /// The default mode is OneWay, but the constructor binds with TwoWay so that taps flow back to
    /// the view model property of the same name.
    /// </summary>
    public static readonly BindableProperty SelectedListeningPositionIdProperty =
        BindableProperty.Create(nameof(SelectedListeningPositionId),
            typeof(string),
            typeof(FavouriteListeningPositionView),
            defaultValue: null,
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: OnSelectedListeningPositionIdChanged);

    private readonly AtmosphereFavouriteSheetViewModel _viewModel;

    private readonly List<FavouriteListeningPositionItem> _items = new List<FavouriteListeningPositionItem>();

    private Grid _listeningPositionGrid = new Grid();

    public FavouriteListeningPositionView(AtmosphereFavouriteSheetViewModel viewModel)
    {
        _viewModel = viewModel;
        // The binding made at the end of the constructor resolves against this context, and tile
        // creation reads SelectedListeningPositionId to mark the current choice.
        BindingContext = viewModel;
        SetupContainer();
        SetupHeader();
        SetupListeningPositions();

        SetBinding(SelectedListeningPositionIdProperty, new Binding(nameof(SelectedListeningPositionId), BindingMode.TwoWay));
    }

    public string SelectedListeningPositionId
    {
        get => (string)GetValue(SelectedListeningPositionIdProperty);
        set => SetValue(SelectedListeningPositionIdProperty, value);
    }

    private void OnListeningPositionClicked(FavouriteListeningPositionItem item)
    {
        var itemsToDisable = _items.Where(x => x != item).ToList();

        itemsToDisable
            .ForEach(x => x.IsSelected = false);

        // The tapped tile has already flipped itself. A tap on the selected tile therefore clears
        // the id to null, and a tap on any other tile sets that tile's id.
        SelectedListeningPositionId = item.IsSelected ? item.ListeningPosition.Id : null;
    }

    private void SetupContainer()
    {
        RowDefinitions = new RowDefinitionCollection
        {
            new RowDefinition { Height = 52 },
            new RowDefinition { Height = GridLength.Auto },
        };

        // The tile grid sits in the Auto row below the 52-high header row, with two equal star
        // columns and 8-unit gaps.
        _listeningPositionGrid.Margin = new Thickness(8, 0);
        _listeningPositionGrid.RowSpacing = 8;
        _listeningPositionGrid.ColumnSpacing = 8;

        _listeningPositionGrid.ColumnDefinitions = new ColumnDefinitionCollection
        {
            new ColumnDefinition { Width = GridLength.Star },
            new ColumnDefinition { Width = GridLength.Star },
        };

        this.AddWithSpan(_listeningPositionGrid, 1);
    }

    private void SetupHeader()
    {
        var header = new SectionHeaderView
        {
            SubTitle = FeatureResources.GeneralListeningPosition
        };

        this.AddWithSpan(header, 0);
    }

    private async void SetupListeningPositions()
    {
        var listeningPositions = await _viewModel.LoadListeningPositionsAsync();

        // A null result leaves only the header, with an empty grid below it.
        if (listeningPositions != null)
        {
            var column = 0;
            var row = 0;

            // Items fill down two rows, then move to the next column. For example, with 5 items:
            // (c0,r0), (c0,r1), (c1,r0), (c1,r1), (c2,r0). AddWithSpan takes column as the grid row,
            // so a row definition is added each time row is 0, one for each pair of items.
            foreach (var listeningPosition in listeningPositions)
            {
                if (row == 2)
                {
                    row = 0;
                    column++;
                }

                if (row == 0)
                {
                    _listeningPositionGrid.RowDefinitions.Add(new RowDefinition { Height = 64 });
                }

                var item = new FavouriteListeningPositionItem(listeningPosition);
                item.OnClickedCommand = new Command<FavouriteListeningPositionItem>(OnListeningPositionClicked);

                if (listeningPosition.Id == SelectedListeningPositionId)
                {
                    item.IsSelected = true;
                }

                _items.Add(item);
                _listeningPositionGrid.AddWithSpan(item, column, row);

                row++;
            }
        }
    }

    private static void OnSelectedListeningPositionIdChanged(BindableObject bindable, object oldValue, object newValue)
    {
        // Only a non-null id that matches a loaded tile selects that tile. Null or an unknown id
        // changes nothing. Other tiles are not cleared here; OnListeningPositionClicked does that
        // for taps.
        if (bindable is FavouriteListeningPositionView view && newValue is string id)
        {
            var item = view._items.FirstOrDefault(x => x.ListeningPosition.Id == id);

            if (item != null)
            {
                item.IsSelected = true;
            }
        }
    }
}
