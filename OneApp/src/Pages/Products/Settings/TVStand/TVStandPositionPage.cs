/*
 * Floor stand variant of the stand page. After the base creates the stand control on loading, it
 * binds the control's clockwise and counter-clockwise endstops to the model.
 */
using Microsoft.Maui.Controls;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings.TVStand;

namespace OneApp.Pages.Products.Settings.TVStand;

/// <summary>
/// TVStandPositionPage
/// </summary>
class TVStandPositionPage : StandBasePage
{
    /// <summary>
    /// Initializes a new instance of the TVStandPositionPage class.
    /// </summary>
    /// <param name="model">model</param>
    public TVStandPositionPage(TVStandPositionPageModel model) : base(model)
    {
    }

    protected override void OnViewLoading()
    {
        base.OnViewLoading();
        // Null-conditional because StandControl stays null when the model is not a floor stand.
        StandControl?.SetBinding(Views.ListeningPosition.TVStandControl.CounterClockwiseEndstopProperty, nameof(_viewModel.EndstopCounterClockwise));
        StandControl?.SetBinding(Views.ListeningPosition.TVStandControl.ClockwiseEndstopProperty, nameof(_viewModel.EndstopClockwise));
    }
}
