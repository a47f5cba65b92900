/*
 * Passes its page model to the stand base page and adds no layout or behaviour.
 */
using OneApp.PageModels.TVStand;
using OneApp.Pages.Products.Settings.TVStand;

namespace OneApp.Pages.TVStand;

internal class TVStandCalibrationPage : StandBasePage
{
	public TVStandCalibrationPage(TVStandCalibrationPageModel model) : base(model)
	{
	}
}
