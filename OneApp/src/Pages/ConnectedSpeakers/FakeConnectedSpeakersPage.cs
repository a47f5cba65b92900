/*
 * Reuses all layout and port handling of PortsConnectedPageBase for this page model.
 */
using OneApp.PageModels.ConnectedSpeakers;

namespace OneApp.Pages.ConnectedSpeakers;

internal class FakeConnectedSpeakersPage : PortsConnectedPageBase
{
	public FakeConnectedSpeakersPage(FakeConnectedSpeakersPageViewModel model) : base(model)
	{
	}
}
