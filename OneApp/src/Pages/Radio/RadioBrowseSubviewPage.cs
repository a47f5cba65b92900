/*
 * Shows radio browse items through the list archetype, choosing each row's cell with a template
 * selector and asking the page model for more items as the list nears its end.
 */
using OneApp.Controls.ViewModels.Media;
using OneApp.Core.Models;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Radio;
using OneApp.Views.Media.Cells.Selectors;

namespace OneApp.Pages.Radio;

public class RadioBrowseSubviewPage : ListArchetype<ControlViewModelBase>
{
    public RadioBrowseSubviewPage(RadioBrowseSubviewPageModel viewModel) : base(viewModel)
    {
        CollectionView.RemainingItemsThresholdReachedCommand = viewModel.LoadRadioItemsAsync;
        // Loading fires when only one item below the visible area remains unseen.
        CollectionView.RemainingItemsThreshold = 1;
    }

    public override Type ActionViewType => typeof(RadioListItemDataTemplateSelector);
}
