/*
 * Shows earlier software releases in a list view that is the page's entire content. It binds the
 * list and its empty-state label once the view starts loading, and pushes the list below the safe
 * area and navigation bar.
 */
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.Lists;
using OneApp.PageModels.Features.Products.Software;
using Microsoft.Maui.Controls;
using Microsoft.Maui;

namespace OneApp.Pages.Products.Software
{
    public class SoftwareUpdateEarlierReleasesPage : BasePage
    {
        private readonly EarlierReleasesPageModel _pageModel;
        private readonly EarlierReleasesListView _contentView = new();

        public SoftwareUpdateEarlierReleasesPage(EarlierReleasesPageModel pageModel) : base(pageModel)
        {
            _pageModel = pageModel;
            Content = _contentView;
        }

        protected override void OnViewLoading()
        {
            // The bindings are set at load time, not in the constructor. Both parts of the list
            // view are accessed with `?.`, so a missing part is skipped.
            _contentView.CollectionView?.SetBinding(ItemsView.ItemsSourceProperty, nameof(_pageModel.EarlierReleases));
            _contentView.EmptyCollectionLabel?.SetBinding(Label.TextProperty, nameof(_pageModel.NoReleasesText));
        }

        protected override void OnAdjustSafeLayoutIfNeeded(Thickness safeAreaInsets, double navigationBarHeight)
        {
            base.OnAdjustSafeLayoutIfNeeded(safeAreaInsets, navigationBarHeight);

            // The top margin adds the safe-area inset and the bar height, for example 44 + 56 =
            // 100, so the list starts under the navigation bar.
            _contentView.Margin = new Thickness(0, safeAreaInsets.Top + navigationBarHeight, 0, 0);
        }
    }
}
