/*
 * Lists third-party device setup options under a body text. The text is copied from the model
 * once, and two command cells take their BindingContext from PucSetupVm and ProjectorSetupVm.
 */
using Microsoft.Maui.Controls;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings;

namespace OneApp.Pages.Products.Settings;

public class ThirdPartyDevicesPage : ContentArchetype
{
    private readonly ThirdPartyDevicePageModel _model;

    public ThirdPartyDevicesPage(ThirdPartyDevicePageModel model) : base(model)
    {
        _model = model;
        SetupUI();
    }

    private void SetupUI()
    {
        StackLayout stack = new();
        stack.Spacing = 0;

        // The text is assigned once rather than bound, so later changes to BodyText do not appear.
        stack.Children.Add(new BodyTextView
        {
            Text = _model.BodyText,
        });

        stack.Children.Add(new CommandActionCell
        {
            BindingContext = _model.PucSetupVm,
        });

        stack.Children.Add(new CommandActionCell
        {
            BindingContext = _model.ProjectorSetupVm,
        });
        Container = stack;
    }
}
