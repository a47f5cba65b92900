/*
 * Reuses all layout and port handling of PortsConnectedPageBase for this page model.
 */
using OneApp.PageModels.ConnectedSpeakers;

namespace OneApp.Pages.ConnectedSpeakers;

internal class PowerLinkSpeakersPage : PortsConnectedPageBase
{
	public PowerLinkSpeakersPage(PowerLinkSpeakersPageModel model) : base(model)
	{
	}
}
