using OneApp.PageModels.Music.HomeMedia;
using OneApp.Views.Media.Cells.Selectors;

namespace OneApp.Pages.Music.HomeMedia;

/// <summary>
/// One folder of a home media server: its items as a list that loads more at its end.
/// </summary>
public class HomeMediaBrowseSubviewPage : BasePage
{
    private readonly CollectionView _list;

    public HomeMediaBrowseSubviewPage(HomeMediaDetailsPageModel model) : base(model)
    {
        _list = new CollectionView
        {
            ItemTemplate = new RadioListItemDataTemplateSelector(),
            RemainingItemsThreshold = 1,
            RemainingItemsThresholdReachedCommand = model.LoadMoreItemsCommand
        };
        _list.SetBinding(ItemsView.ItemsSourceProperty, nameof(model.Items));
        Content = _list;
    }

    protected override void OnAdjustSafeLayoutIfNeeded(Thickness safeAreaInsets, double navigationBarHeight)
    {
        base.OnAdjustSafeLayoutIfNeeded(safeAreaInsets, navigationBarHeight);
        _list.Margin = new Thickness(0, safeAreaInsets.Top + navigationBarHeight, 0, 0);
    }
}
