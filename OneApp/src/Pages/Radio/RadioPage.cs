/*
 * Hosts the net radio tab as one media overview view inside a two-row grid. The page keeps the top
 * row's height equal to the safe area plus the navigation bar. It passes each vertical scroll
 * offset to the base page's offset tracking. The scroll handler is attached when the view loads
 * and detached when it unloads.
 */
using OneApp.Controls.Styles;
using OneApp.Models;
using OneApp.Models.Messages;
using OneApp.PageModels.Radio;
using OneApp.Strings;
using static OneApp.Strings.FeatureResources;
using OneApp.Views.Radio;

namespace OneApp.Pages.Radio
{
    public class RadioPage : ToolbarFadeSupportPage
    {
        private readonly MediaOverviewContentView _mediaOverView;
        /// <summary>
        /// Kept as a field so the safe-layout callback can resize it after construction.
        /// </summary>
        private readonly RowDefinition _headerRow = new();


        public RadioPage(RadioPageModel viewModel) : base(viewModel)
        {
            BindingContext = viewModel;
            Title = FeatureResources.NetRadioTabTitle;
            _mediaOverView = new MediaOverviewContentView(viewModel.MediaOverviewVM);

            var container = new Grid
            {
                RowDefinitions =
                {
                    _headerRow,
                    new RowDefinition()
                },
                RowSpacing = 0,
                ColumnSpacing = 0
            };

            container.AddWithSpan(_mediaOverView, 0, 0, 2);
            Content = container;
        }

        protected override void OnViewLoading()
        {
            base.OnViewLoading();
            // Paired with the removal in OnViewUnloading, so each load attaches the handler once
            // and an unloaded page stops tracking.
            _mediaOverView.Scrolled += OnScrolled;
        }

        protected override void OnViewUnloading()
        {
            base.OnViewUnloading();
            _mediaOverView.Scrolled -= OnScrolled;
        }

        protected override void OnAdjustSafeLayoutIfNeeded(Thickness safeAreaInsets, double navigationBarHeight)
        {
            base.OnAdjustSafeLayoutIfNeeded(safeAreaInsets, navigationBarHeight);
            // The scroll content starts below the reserved top area. For a 47 top inset and a 44
            // bar, the padding and the header row are both 91.
            _mediaOverView.SetScrollViewPadding(new Thickness(0, safeAreaInsets.Top + navigationBarHeight, 0, 0));
            _headerRow.Height = safeAreaInsets.Top + navigationBarHeight;
        }

        private void OnScrolled(object? sender, ItemsViewScrolledEventArgs e)
        {
            TrackScrollOffset(e.VerticalOffset);
        }
    }
}
