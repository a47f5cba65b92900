/*
 * Adds switch cells for automatic play and pause and for automatic standby below the base page's
 * subtitle and image.
 */
using OneApp.Controls.Views.ListItems;
using OneApp.ViewModels.ProductControl.HeadsetControls.AutomaticOnOff;

namespace OneApp.Views.ProductControl.HeadsetControls.AutomaticOnOff;

public class ProductEarbudsAutoOnOffSettingsPage : ProductAutoOnOffSettingsPageBase
{
    private readonly ProductEarbudsAutoOnOffSettingsPageViewModel _viewModel;

    public ProductEarbudsAutoOnOffSettingsPage(ProductEarbudsAutoOnOffSettingsPageViewModel viewModel):base(viewModel)
    {
        _viewModel = viewModel;
        // Runs after the base constructor has built RootStackLayout. Order of adding sets order on
        // screen.
        AddContentToStackLayout();
    }

    private void AddContentToStackLayout()
    {
        RootStackLayout.Children.Add(new SwitchWithDescriptionActionCell(_viewModel.AutomaticPlayAndPauseSwitchViewModel));
        RootStackLayout.Children.Add(new SwitchWithDescriptionActionCell(_viewModel.AutomaticStandbySwitchViewModel));
    }
}
