/*
 * A checkbox list with a header whose main text and meta text are bound to the model's two
 * sub-header properties.
 */
using OneApp.Controls.Extensions;
using OneApp.Controls.Views.Common;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.ConnectedSpeakers;
using OneApp.Strings;

namespace OneApp.Pages.ConnectedSpeakers;
internal class WisaSearchPage : ListArchetype
{
	public WisaSearchPage(WisaSearchPageModel viewModel) : base(viewModel)
	{
		var header = new BodyTextView();
		header.SetBinding(BodyTextView.TextProperty, nameof(WisaSearchPageModel.SubHeader1));
		header.SetBinding(BodyTextView.MetaTextProperty, nameof(WisaSearchPageModel.SubHeader2));
		// Every cell takes the size of the first item, so the rows should have equal height.
		CollectionView.ItemSizingStrategy = ItemSizingStrategy.MeasureFirstItem;
		AddToHeader(header);
	}

	public override Type ActionViewType => typeof(CheckboxActionCell);
}
