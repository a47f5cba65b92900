/*
 * Builds a developer demo page with eight tappable grey boxes, two in each corner of the screen,
 * that open either a sheet or a context menu from the tapped box. Each box's tap gesture runs the
 * matching numbered command on the page model. The page also registers OnCellTappedAsync as the
 * model's OnCellTappedCallback. When that callback runs with a cell number, odd numbers open a
 * hero list sheet and even numbers open a context menu built from the shared _items list. The
 * button at the top adds entries to that list at runtime.
 */
using System.Windows.Input;
using OneApp.Controls.Extensions;
using OneApp.Controls.ViewModels;
using OneApp.Controls.ViewModels.ContextMenu;
using OneApp.Controls.Views.Custom;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Developer.RalvinexDesignSystem.Forms;
using OneApp.Styles;

namespace OneApp.Pages.Menu.Developer.RalvinexDesignSystem.Forms;

using SelectableCells = OneApp.Controls.ViewModels.SelectableCells;
using Sheets = OneApp.Controls.ViewModels.Sheets;

public class ExamplePageAnimationsPage : FixedArchetype
{
    private readonly ExamplePageAnimationsPageModel _viewModel;
    private readonly ISheetManager _sheetManager;
    private readonly IContextMenuManager _contextMenuManager;

    /// <summary>
    /// Entries shared by every context menu opened from this page. The list starts with four items
    /// and OnAddItemClicked appends to it, so a menu opened later is built from the longer list.
    /// </summary>
    private readonly List<ContextMenuItemViewModel> _items;
    /// <summary>
    /// Counts the appended items so their titles can be numbered. It is incremented before use, so
    /// the first appended item is titled "Added Test 1".
    /// </summary>
    private int _addedItemCount;

    /// <summary>
    /// Holds the eight boxes at index cell number minus one, so OnCellTappedAsync can find the
    /// tapped box to use as the origin. CreateCellGroup fills it during SetupDesign.
    /// </summary>
    private readonly BoxView[] _cells = new BoxView[8];

    public ExamplePageAnimationsPage(
        ExamplePageAnimationsPageModel model,
        ISheetManager sheetManager,
        IContextMenuManager contextMenuManager
        ) : base(model)
    {
        _viewModel = model;
        _sheetManager = sheetManager;
        _contextMenuManager = contextMenuManager;
        // Gives the model the handler that turns a cell number into a sheet or a context menu.
        _viewModel.OnCellTappedCallback = OnCellTappedAsync;
        
        _items =
        [
            new ContextMenuItemViewModel("Test 1"),
            new ContextMenuItemViewModel("Long Test 2"),
            new ContextMenuItemViewModel("Very Long Test 3", isDestructive: true),
            new ContextMenuItemViewModel("Very Very Very Long Test 4")
        ];
        
        SetupDesign();
    }

    private void SetupDesign()
    {
        // Row 0 sizes to the add button, and rows 1 and 2 share the remaining height equally. Two
        // equal columns split the width, which gives four quadrants for the cell groups.
        var grid = new Grid()
        {
            RowDefinitions =
            {
                new RowDefinition() { Height = GridLength.Auto },
                new RowDefinition() { Height = GridLength.Star },
                new RowDefinition() { Height = GridLength.Star },
            },
            ColumnDefinitions =
            {
                new ColumnDefinition() { Width = GridLength.Star },
                new ColumnDefinition() { Width = GridLength.Star }
            },
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill,
        };

        var addItemButton = new Button()
        {
            Text = "Add Item to Context Menu",
            HorizontalOptions = LayoutOptions.Center,
            Margin = new Thickness(16)
        };
        addItemButton.Clicked += OnAddItemClicked;
        Grid.SetRow(addItemButton, 0);
        Grid.SetColumnSpan(addItemButton, 2);
        grid.Children.Add(addItemButton);
        
        // Each group pairs an odd and an even cell: (1,2), (3,4), (5,6), (7,8). Every corner
        // therefore has one sheet trigger and one context menu trigger. The layout options place
        // group 1 top-left, group 2 top-right, group 3 bottom-left and group 4 bottom-right.
        var cellGroup1 = CreateCellGroup(0, 1, LayoutOptions.Start, LayoutOptions.Start);
        Grid.SetRow(cellGroup1, 1);
        Grid.SetColumn(cellGroup1, 0);
        grid.Children.Add(cellGroup1);
        
        var cellGroup2 = CreateCellGroup(2, 3, LayoutOptions.End, LayoutOptions.Start);
        Grid.SetRow(cellGroup2, 1);
        Grid.SetColumn(cellGroup2, 1);
        grid.Children.Add(cellGroup2);
        
        var cellGroup3 = CreateCellGroup(4, 5, LayoutOptions.Start, LayoutOptions.End);
        Grid.SetRow(cellGroup3, 2);
        Grid.SetColumn(cellGroup3, 0);
        grid.Children.Add(cellGroup3);
        
        var cellGroup4 = CreateCellGroup(6, 7, LayoutOptions.End, LayoutOptions.End);
        Grid.SetRow(cellGroup4, 2);
        Grid.SetColumn(cellGroup4, 1);
        grid.Children.Add(cellGroup4);
        
        Container = grid;
    }
    
    /// <summary>
    /// Creates both boxes for the given array indices, stores them in _cells and stacks them
    /// vertically 10 units apart. Cell numbers are the index plus one, so indices 2 and 3 become
    /// cells 3 and 4.
    /// </summary>
    private StackLayout CreateCellGroup(int cell1Index, int cell2Index, LayoutOptions horizontal, LayoutOptions vertical)
    {
        var stack = new StackLayout()
        {
            Spacing = 10,
            HorizontalOptions = horizontal,
            VerticalOptions = vertical,
        };

        _cells[cell1Index] = CreateCell(cell1Index + 1);
        _cells[cell2Index] = CreateCell(cell2Index + 1);
        
        stack.Children.Add(_cells[cell1Index]);
        stack.Children.Add(_cells[cell2Index]);
        
        return stack;
    }

    private BoxView CreateCell(int cellNumber)
    {
        var cell = new BoxView()
        {
            WidthRequest = 70,
            HeightRequest = 40,
            BackgroundColor = RalvinexColors.HighlightGrey,
            CornerRadius = 4,
        };

        // The tap runs the model command chosen by cell number, not a handler on this page.
        var tapGesture = new TapGestureRecognizer { Command = GetCommandForCell(cellNumber) };
        cell.GestureRecognizers.Add(tapGesture);
        
        return cell;
    }

    /// <summary>
    /// Maps cell numbers 1 to 8 onto the model's eight commands. Any other number throws
    /// ArgumentOutOfRangeException, so the indices passed to CreateCellGroup must stay within 0 to
    /// 7.
    /// </summary>
    private ICommand GetCommandForCell(int cellNumber)
    {
        return cellNumber switch
        {
            1 => _viewModel.Cell1Command,
            2 => _viewModel.Cell2Command,
            3 => _viewModel.Cell3Command,
            4 => _viewModel.Cell4Command,
            5 => _viewModel.Cell5Command,
            6 => _viewModel.Cell6Command,
            7 => _viewModel.Cell7Command,
            8 => _viewModel.Cell8Command,
            _ => throw new ArgumentOutOfRangeException(nameof(cellNumber))
        };
    }
    
    private async void OnCellTappedAsync(int cellNumber, uint duration)
    {
        // Cell numbers are one-based, so cell 3 reads _cells[2].
        var cell = _cells[cellNumber-1];

        // For example, 5 % 2 == 1 gives a sheet titled "Animation Test (cell 5)", while cell 6
        // gives the context menu.
        if (cellNumber % 2 == 1)
        {
            await ShowSheetFromOrigin(cell, cellNumber);
        }
        else
        {
            await ShowContextMenuAsync(cell);
        }
    }
    
    private async Task ShowSheetFromOrigin(BoxView originCell, int cellNumber)
    {
        // The rectangle GetViewRect returns for the box is handed to the sheet manager as the
        // sheet's origin.
        var originRect = originCell.GetViewRect();

        // Two sample alarm rows. The first leaves switchValue at its default and is active Monday,
        // Wednesday and Friday. The second has its switch off and is active Tuesday and Thursday.
        var cellViewModels = new List<SelectableCells.SelectableCellViewModel>()
        {
            new SelectableCells.SelectableAlarmCellViewModel("Alarm 1", activeDays: [DayOfWeek.Monday, DayOfWeek.Wednesday, DayOfWeek.Friday]),
            new SelectableCells.SelectableAlarmCellViewModel("Alarm 2", switchValue:false, activeDays:  [DayOfWeek.Tuesday, DayOfWeek.Thursday])
        };
        
        // The collection spread passes the group a new collection of the alarm rows, and an "Add
        // Item" action cell is added after them.
        var cellGroup = new SelectableCells.SelectableCellGroupViewModel(
            [..cellViewModels], 
            null, 
            new SelectableCells.SelectableActionCellViewModel("Add Item", null));
    
        var model = new Sheets.HeroListSheetModel($"Animation Test (cell {cellNumber})", "", "", [cellGroup]);
        await _sheetManager.DisplayHeroListSheetAsync(model, originRect);
    }

    private async Task ShowContextMenuAsync(BoxView originCell)
    {
        var originRect = originCell.GetViewRect();

        // A new model is built on every open from the current _items, so items appended before
        // this tap are in the list it receives.
        var cm = new ContextMenuModel(_items);
        
        await _contextMenuManager.DisplayContextMenuAsync(cm, originRect);
    }
    
    private void OnAddItemClicked(object? sender, EventArgs e)
    {
        _addedItemCount++;
        var item = new ContextMenuItemViewModel($"Added Test {_addedItemCount}");
        // Appending to the shared list is what puts the new entry into context menus opened
        // afterwards.
        _items.Add(item);
    }
}
