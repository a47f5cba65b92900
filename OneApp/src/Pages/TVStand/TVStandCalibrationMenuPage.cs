/*
 * Passes its page model to the list archetype and adds no layout or behaviour.
 */
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.TVStand;

namespace OneApp.Pages.TVStand;

internal class TVStandCalibrationMenuPage : ListArchetype
{
	public TVStandCalibrationMenuPage(TVStandCalibrationMenuPageModel model) : base(model)
	{
	}
}
