/*
 * Lists command action cells under a header body text built from the page model's BodyTextVM.
 */
using OneApp.Controls.Extensions;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.ConnectedSpeakers;
using OneApp.Strings;

namespace OneApp.Pages.ConnectedSpeakers;
internal class ConnectedSpeakersOverviewPage : ListArchetype<CommandActionCellViewModel>
{
	public ConnectedSpeakersOverviewPage(ConnectedSpeakersOverviewPageModel viewModel) : base(viewModel)
	{
		var body = new BodyTextView(viewModel.BodyTextVM);
		AddToHeader(body);

		// MeasureFirstItem sizes every cell from the first item's measurement, so all rows should
		// share that height.
		CollectionView.ItemSizingStrategy = ItemSizingStrategy.MeasureFirstItem;
	}

	/// <summary>
	/// Tells the list archetype which view to use for each row's action.
	/// </summary>
	public override Type ActionViewType => typeof(CommandActionCell);
}
