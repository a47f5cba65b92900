/*
 * A list page with no custom header whose rows use CheckboxActionCell, chosen through the
 * ActionViewType override.
 */
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.ConnectedSpeakers;

namespace OneApp.Pages.ConnectedSpeakers;

internal class ThirdPartySpeakersPage : ListArchetype
{
	public ThirdPartySpeakersPage(ThirdPartySpeakersPageModel viewModel) : base(viewModel)
	{
	}

	public override Type ActionViewType => typeof(CheckboxActionCell);
}
