/*
 * Shows a searchable list of radio items. A search bar bound to the page model's search bar view
 * model sits in the list header. The page model loads more items as the user scrolls toward the
 * end. Rows use the media list item cell.
 */
using OneApp.Controls.Styles;
using OneApp.Controls.ViewModels.Media;
using OneApp.Controls.Views.Search;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Radio;
using OneApp.Views.Media.Cells;

namespace OneApp.Pages.Radio
{
    public class RadioLocalSearchPage : ListArchetype<MediaListItemCellViewModelBase>
    {
        public RadioLocalSearchPage(RadioLocalSearchPageModel viewModel) : base(viewModel)
        {
            InitUI(viewModel);
        }

        public override Type ActionViewType => typeof(MediaListItemCell);

        private void InitUI(RadioLocalSearchPageModel viewModel)
        {
            var mediaSearchBar = new AppSearchBar();
            mediaSearchBar.AttachViewModel(viewModel.SearchBarViewModel);
            // Sides and bottom get 16-unit spacing and the top gets none, so the bar sits flush
            // under the header.
            mediaSearchBar.Padding = new Thickness(SharedDimens.Spacing16, 0, SharedDimens.Spacing16, SharedDimens.Spacing16);
            AddToHeader(mediaSearchBar);
            CollectionView.RemainingItemsThresholdReachedCommand = viewModel.LoadRadioItemsAsync;
            // Four remaining unseen items starts the next load earlier than the browse page's
            // threshold of one.
            CollectionView.RemainingItemsThreshold = 4;
        }
    }
}
