/*
 * Page that hands its pre-update warning view model to the shared image-text archetype base.
 */
using OneApp.Layouts.Archetypes;

namespace OneApp.Views.ProductSetup.SoftwareUpdate;

public class PreUpdateWarningPage : ImageTextArchetype
{
	public PreUpdateWarningPage(PageModels.Features.ProductSetup.SoftwareUpdate.PreUpdateWarningViewModel model)
		: base(model, true)
	{

	}
}
