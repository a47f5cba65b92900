/*
 * Shows a wall mount mode switch followed by its description in a vertical stack with no spacing.
 */
using OneApp.Controls.Styles;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Settings;

namespace OneApp.Pages.Menu.Settings;

public class MenuWallMountModeView : ContentArchetype<MenuWallMountModeViewModel>
{
    public MenuWallMountModeView(MenuWallMountModeViewModel viewModel) : base(viewModel)
    {
        // InitializeView is virtual, so an override in a derived class runs here, before that
        // class's constructor body.
        InitializeView();
    }

    protected virtual void InitializeView()
    {
        var setupSwitch = new SwitchActionCell
        {
            BindingContext = ViewModel.WallMountModeSetupSwitch
        };

        var setupDescription = new DescriptionView();
        // Only the description text is bound, through the inherited context, while the switch gets
        // its own context.
        setupDescription.SetBinding(Label.TextProperty, "WallMountModeSetupDescription");

        var stackLayout = new StackLayout
        {
            Spacing = 0,
            VerticalOptions = LayoutOptions.FillAndExpand
        };
        stackLayout.Children.Add(setupSwitch);
        stackLayout.Children.Add(setupDescription);

        Container = stackLayout;
    }
}
