/*
 * Adds two endstop bindings to the stand base page, linking its stand control to the page model's
 * endstop values.
 */
using OneApp.PageModels.TVStand;
using OneApp.Pages.Products.Settings.TVStand;
using OneApp.Views.ListeningPosition;

namespace OneApp.Pages.TVStand;

internal class TVStandStandbyPositionPage : StandBasePage
{
	public TVStandStandbyPositionPage(TVStandStandbyPositionPageModel model) : base(model)
	{
	}

	protected override void OnViewLoading()
	{
		base.OnViewLoading();

		// Binds after base loading. The null-conditional skips binding when no stand control
		// exists.
		StandControl?.SetBinding(TVStandControl.CounterClockwiseEndstopProperty, nameof(TVStandStandbyPositionPageModel.EndstopCounterClockwise));
		StandControl?.SetBinding(TVStandControl.ClockwiseEndstopProperty, nameof(TVStandStandbyPositionPageModel.EndstopClockwise));
	}
}
