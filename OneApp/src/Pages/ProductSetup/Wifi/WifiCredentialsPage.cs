/*
 * Wi-Fi credentials form with a network name cell, a password field, a remember switch and the
 * switch's description. They are stacked with zero spacing as the page container, and each of the
 * first three rows takes its own child view model from the page's view model.
 */
using Microsoft.Maui.Controls;
using OneApp.Core.Models.Wifi;
using OneApp.Controls.Helpers;
using OneApp.Controls.Views.Common;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.ListItems.FormField;
using OneApp.PageModels.Features.ProductSetup.Wifi;
using OneApp.Controls.Views.Text;
using OneApp.Controls.Views.Buttons.Containers;
using OneApp.Layouts.Archetypes;

namespace OneApp.Pages.ProductSetup.Wifi;

public class WifiCredentialsPage : ContentArchetype
{
    WifiCredentialsViewModel _viewModel;

    public WifiCredentialsPage(WifiCredentialsViewModel model) : base(model)
    {
        _viewModel = model;

        SetupContainer();
    }

    void SetupContainer()
    {
        var wifiNameView = new CommandActionCell
        {
            BindingContext = _viewModel.WifiNameVM
        };

        var wifiPasswordView = new FormPasswordView()
        {
            BindingContext = _viewModel.WifiPasswordVM
        };
        
        var switchView = new SwitchActionCell()
        {
            BindingContext = _viewModel.RememberWifiSwitchVM
        };

        var switchDescriptionView = new DescriptionView();
        // Unlike the rows above, this view gets no BindingContext of its own. The name
        // RememberWifiDescription therefore resolves against whatever context the view inherits.
        switchDescriptionView.SetBinding(Label.TextProperty, nameof(_viewModel.RememberWifiDescription));

        var container = new StackLayout
        {
            Spacing = 0
        };
        container.Children.Add(wifiNameView);
        container.Children.Add(wifiPasswordView);
        container.Children.Add(switchView);
        container.Children.Add(switchDescriptionView);
        Container = container;
    }
}
