/*
 * Shows a header, then a two-column grid of sound modes loaded asynchronously from the sheet view
 * model. Selection is kept in SelectedSoundModeId, which is two-way bound to the view model. A
 * click clears every other item and writes the clicked item's id, or null. A change coming from
 * the binding marks the matching item as selected. The header goes in row 0, and the items go into
 * _soundModeGrid in row 1.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.Core.Models.Product.SoundMode;
using OneApp.Strings;
using OneApp.ViewModels.Sheet;
using System.Collections.Generic;
using System.Linq;

namespace OneApp.Views.Favourite;

class FavouriteSoundModeView : Grid
{
    /// <summary>
    /// Defaults to null, meaning no mode is selected; changes run OnSelectedSoundModeChanged.
    /// </summary>
    public static readonly BindableProperty SelectedSoundModeIdProperty =
    BindableProperty.Create("SelectedSoundModeId", typeof(int?), typeof(FavouriteSoundModeView),null,
    BindingMode.OneWay,propertyChanged: OnSelectedSoundModeChanged);

    public int? SelectedSoundModeId
    {
        get => (int?)GetValue(SelectedSoundModeIdProperty);
        set => SetValue(SelectedSoundModeIdProperty, value);
    }

    private readonly AtmosphereFavouriteSheetViewModel _viewModel;
    private readonly List<FavouriteSoundModeItem> _items = [];

    private Grid _soundModeGrid = new();

    public FavouriteSoundModeView(AtmosphereFavouriteSheetViewModel viewModel)
        {
            _viewModel = viewModel;
            BindingContext = viewModel;
            SetupContainer();
            SetupHeader();
            SetupSoundModes();

            // The binding is set after loading starts. If the modes load synchronously, the items
            // already exist and the change callback selects the match. Otherwise the loop checks
            // the bound id as each item is created.
            SetBinding(SelectedSoundModeIdProperty, new Microsoft.Maui.Controls.Binding("SelectedSoundModeId", BindingMode.TwoWay));
    }

    /// <summary>
    /// The clicked item's IsSelected is read as it stands. A selected item stores its id; an
    /// unselected one sets the id to null.
    /// </summary>
    private void OnSoundModeClicked(FavouriteSoundModeItem item)
    {
        _items.Where(x => x != item)
      .ToList()
      .ForEach(x => x.IsSelected = false);
        this.SelectedSoundModeId = item.IsSelected ? item.SoundMode.Id : null;
    }

    private void SetupContainer()
    {
        RowDefinitions = new RowDefinitionCollection
        {
            new RowDefinition { Height = 52 },
            new RowDefinition { Height = GridLength.Auto }
        };

        _soundModeGrid.Margin = new Thickness(8, 0);
        _soundModeGrid.RowSpacing = 8;
        _soundModeGrid.ColumnSpacing = 8;

        _soundModeGrid.ColumnDefinitions = new ColumnDefinitionCollection
        {
            new ColumnDefinition { Width = GridLength.Star },
            new ColumnDefinition { Width = GridLength.Star },
        };
        this.AddWithSpan(_soundModeGrid, row: 1);
    }

   

    private void SetupHeader()
    {
        var header = new SectionHeaderView
        {
            SubTitle = FeatureResources.GeneralSoundMode
        };
        this.AddWithSpan(header);
    }

    /// <summary>
    /// Items fill two per row. When column reaches 2 it resets to 0 and row increases. A 64-high
    /// row is added each time column is 0. For example, five modes land at (row, column) (0,0),
    /// (0,1), (1,0), (1,1), (2,0), giving three rows. A null result leaves the grid empty.
    /// </summary>
    private async void SetupSoundModes()
    {
       var models =  await _viewModel.LoadSoundModesAsync();
       
        if (models is not null)
        {
            
            int row = 0;
            int column = 0;
            foreach (var mode in models)
            {
                if (column == 2)
                {
                    column = 0;
                    row++;
                }
                if (column == 0)
                {
                    _soundModeGrid.RowDefinitions.Add(new RowDefinition { Height = 64 });
                }

                FavouriteSoundModeItem item = new(mode);
                item.OnClickedCommand = new Microsoft.Maui.Controls.Command<FavouriteSoundModeItem>(OnSoundModeClicked);
                if (mode.Id == SelectedSoundModeId)
                  {
                        item.IsSelected = true;
                  }
                _items.Add(item);
                _soundModeGrid.AddWithSpan(item, row: row, column: column);
                column++;
            }

            
        }
        
    }

    private static void OnSelectedSoundModeChanged(BindableObject bindable, object oldValue, object newValue)
    {
        // Only marks the matching item as selected. A null id, or an id with no loaded item (for
        // example before loading finishes), changes nothing.
        if (bindable is FavouriteSoundModeView view && newValue is int id)
        {
            var item = view._items.FirstOrDefault(x => x.SoundMode.Id == id);
            if (item != null)
            {
                item.IsSelected = true;
            }
        }
    }
}
