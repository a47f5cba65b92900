/*
 * Shows a list whose header is a body-text view created from the page model's BodyText.
 */
using OneApp.Controls.ViewModels.Text;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.ConnectedSpeakers;
using OneApp.Views.ConnectedSpeakers;

namespace OneApp.Pages.ConnectedSpeakers;

internal class DigitalPowerlinkConnectPage : ListArchetype
{
	private DigitalPowerlinkConnectPageModel _viewModel;

	public DigitalPowerlinkConnectPage(DigitalPowerlinkConnectPageModel viewModel) : base(viewModel)
	{
		// Must be set before SetUpBodyText, which reads BodyText from this field.
		_viewModel = viewModel;
		SetUpBodyText();
		// Each cell takes the size measured for the first item.
		CollectionView.ItemSizingStrategy = ItemSizingStrategy.MeasureFirstItem;
	}

	private void SetUpBodyText()
	{
		var body = new BodyTextView(_viewModel.BodyText);
		AddToHeader(body);
	}
}
