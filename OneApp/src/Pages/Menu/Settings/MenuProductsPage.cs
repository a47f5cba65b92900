/*
 * Shows the product menu as either a sortable list or a list of checkbox rows for hiding products,
 * switching between them by replacing Container. The page hands the view model a command that
 * performs the switch, so the view model decides when it happens. Both lists are built once in the
 * constructor and reused on every switch.
 */
using System.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Sortable;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Settings;
using Binding = Microsoft.Maui.Controls.Binding;

namespace OneApp.Pages.Menu.Settings;

public class MenuProductsPage : FixedArchetype
{

    private readonly SortableCollectionView _sortableCollectionView;
    private readonly CollectionView _hideProductsCollectionView;
    private readonly MenuProductsViewModel _viewModel;
    
    public MenuProductsPage(MenuProductsViewModel model) : base(model)
    {
        _viewModel = model;
        // The command reads IsHideProductsMode at the moment it runs, so the flag must already
        // hold the wanted mode before it is invoked.
        _viewModel.SetHideProductCommand = new RelayCommand(SetHideCollectionView);
        _sortableCollectionView = new SortableCollectionView();
        _sortableCollectionView.SetBinding(SortableCollectionView.IsSortableProperty, "IsInSortableMode");
        _sortableCollectionView.ItemsSource = model.MenuSortableItems;
        _hideProductsCollectionView = new CollectionView();
        _hideProductsCollectionView.ItemsSource = model.MenuHideProductItems;
        _hideProductsCollectionView.ItemTemplate = new DataTemplate(CreateHideProductCell);
        _hideProductsCollectionView.Header = new BodyTextView(_viewModel.BodyTextViewModel);
        
        // The page starts on the sortable list.
        Container = _sortableCollectionView;
    }

    private void SetHideCollectionView()
    {
        Container = _viewModel.IsHideProductsMode 
            ? _hideProductsCollectionView
            : _sortableCollectionView;
    }
    
    /// <summary>
    /// The checkbox cell gets no explicit context, so it inherits the item that the template
    /// creates it for.
    /// </summary>
    private View CreateHideProductCell() =>
        new ContentView { Content = new CheckboxActionCell() };
}
