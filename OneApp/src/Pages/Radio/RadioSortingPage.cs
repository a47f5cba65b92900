/*
 * Lets the user reorder radio media items by dragging them in a CollectionView bound to the
 * model's MediaItems. A sticky footer button container shares the same grid and sits at its
 * bottom. After each completed reorder, the model's OrderChanged is called. That handler is
 * attached while the view is loaded and detached on unload.
 */
using OneApp.Controls.Helpers;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Radio;
using OneApp.Views.Media.Cells;

namespace OneApp.Pages.Radio;

public class RadioSortingPage : BasePage
{
    readonly CollectionView _sortableCollectionView;
    readonly RadioSortingPageModel _model;
    readonly Grid _mainGrid = new();
    
    public RadioSortingPage(RadioSortingPageModel model) : base(model)
    {
        BindingContext = _model = model;
        
        _sortableCollectionView = new CollectionView
        {
            ItemTemplate = new DataTemplate(typeof(MediaListItemCell)),
            CanReorderItems = true,
            Margin = new Thickness(0, 0, 0, OneApp.Controls.Styles.SharedDimens.Spacing64)
        };
        _sortableCollectionView.SetBinding(ItemsView.ItemsSourceProperty, nameof(model.MediaItems));
        
        _mainGrid.Children.Add(_sortableCollectionView);
        SetStickyButton();
        Content = _mainGrid;
    }

    protected override void OnViewLoading()
    {
        _sortableCollectionView.ReorderCompleted += SortableCollection_ReorderComplete;
        base.OnViewLoading();
    }
    
    protected override void OnViewUnloading()
    {
        _sortableCollectionView.ReorderCompleted -= SortableCollection_ReorderComplete;
        base.OnViewUnloading();
    }
    
    private void SortableCollection_ReorderComplete(object sender, EventArgs e)
    {
        _model.OrderChanged();
    }

    protected override void OnAdjustSafeLayoutIfNeeded(Thickness safeAreaInsets, double navigationBarHeight)
    {
        base.OnAdjustSafeLayoutIfNeeded(safeAreaInsets, navigationBarHeight);
        // Places the grid below the top inset plus the navigation bar, and above the bottom inset.
        // For example, a top inset of 47 and a bar of 44 give a top margin of 91.
        _mainGrid.Margin = new Thickness(0, safeAreaInsets.Top + navigationBarHeight, 0, safeAreaInsets.Bottom);
    }
    
    private void SetStickyButton()
    {
        var stickyButtonsContainer = new OneApp.Controls.Views.Buttons.Containers.StickyButtonContainer
        {
            VerticalOptions = LayoutOptions.End,
            HorizontalOptions = LayoutOptions.FillAndExpand
        };
        stickyButtonsContainer.SetBindingsForContainer(_model.FooterViewModel);
        _mainGrid.Children.Add(stickyButtonsContainer);
    }
}
