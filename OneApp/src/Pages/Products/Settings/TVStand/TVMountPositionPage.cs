using Microsoft.Maui.Controls;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings.TVStand;
using OneApp.Views.TVStand;

namespace OneApp.Pages.Products.Settings.TVStand;

/// <summary>
/// TVMountPositionPage
/// </summary>
public class TVMountPositionPage : StandBasePage
{
    /// <summary>
    /// Initializes a new instance of the TVMountPositionPage class.
    /// </summary>
    /// <param name="model">model</param>
    public TVMountPositionPage(TVMountPositionPageModel model) : base(model)
    {
    }

    protected override void OnViewLoading()
    {
        base.OnViewLoading();
        // The base load must run first because it creates the mount control; the null-conditional
        // skips binding on floor stands, where no mount control exists.
        MountControl?.SetBinding(Views.ListeningPosition.TVMountControl.ClockwiseEndstopProperty, nameof(_viewModel.EndstopClockwise));
    }
}
