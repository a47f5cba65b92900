/*
 * Builds a headline view with a grey H4 meta label above an H2 headline label, each fed by its own
 * child viewmodel, stacked with no spacing and a 16-unit margin except at the bottom.
 */
using OneApp.Controls.Helpers;
using OneApp.Controls.Models;
using OneApp.Controls.ViewModels.Text;
using OneApp.Controls.Views.Labels;
using OneApp.Styles;

namespace OneApp.Controls.Views.Text;

public class RalvinexHeadline : ContentView
{
	public RalvinexHeadline(RalvinexHeadlineViewModel viewModel)
	{
		BindingContext = viewModel;
		this.SetupControlBaseBindings();

		var metaLabel = new H4Label
		{
			TextColor = RalvinexColors.MetaGrey
		};

		metaLabel.AttachViewModel(viewModel.MetaHeadlineVM);

		var headlineLabel = new H2Label();
		headlineLabel.AttachViewModel(viewModel.HeadlineVM);

		Content = new StackLayout
		{
			Margin = new Thickness(16, 16, 16, 0),
			Spacing = 0,
			Children =
			{
				metaLabel,
				headlineLabel
			}
		};
	}
}
