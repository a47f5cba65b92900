/*
 * Builds a settings page with two switch cells, each followed by its description, and then a
 * button that runs the view model's command for opening a product list. The classic interface
 * switch, its description and the button each bind their visibility to ShouldShowToggleAndButton.
 * The integrated setup switch and its description have no visibility binding. Texts are copied
 * from the view model once, at construction, rather than bound.
 */
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Settings;

namespace OneApp.Pages.Menu.Settings;

public class MenuDranoLorView : ContentArchetype
{
    private MenuDranoLorViewModel _viewmodel;

    public MenuDranoLorView(MenuDranoLorViewModel viewModel) : base(viewModel)
    {
        _viewmodel = viewModel;
        InitializeContent();
    }

    private void InitializeContent()
    {
        // With Spacing 0 the rows sit directly against each other.
        var designStack = new VerticalStackLayout { Spacing = 0 };

        designStack.Children.Add(CreateIntegratedSetupSwitch());
        designStack.Children.Add(CreateIntegratedSetupDescription());
        designStack.Children.Add(CreateClassicInterfaceSwitch());
        designStack.Children.Add(CreateClassicInterfaceDescription());
        designStack.Children.Add(CreateSeeListButton());

        Container = designStack;
    }

    private SwitchActionCell CreateIntegratedSetupSwitch()
    {
        return new SwitchActionCell
        {
            BindingContext = _viewmodel.IntegratedSetupSwitch
        };
    }

    private DescriptionView CreateIntegratedSetupDescription()
    {
        return new DescriptionView
        {
            Text = _viewmodel.IntegratedSetupDescription,
        };
    }

    private SwitchActionCell CreateClassicInterfaceSwitch()
    {
        var classicInterfaceSwitch = new SwitchActionCell
        {
            BindingContext = _viewmodel.ClassicInterfaceSwitch
        };
        // BindingContext here is the switch's own view model, so this path is looked up on that
        // object and not on the page's context.
        classicInterfaceSwitch.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShouldShowToggleAndButton"));
        return classicInterfaceSwitch;
    }

    private DescriptionView CreateClassicInterfaceDescription()
    {
        var classicInterfaceDescription = new DescriptionView
        {
            SpanText = _viewmodel.ClassicInterfaceDescription
        };
        // This view has no BindingContext of its own, so the path is looked up on the context it
        // inherits from its parent.
        classicInterfaceDescription.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShouldShowToggleAndButton"));
        return classicInterfaceDescription;
    }

    private SmallPrimaryButton CreateSeeListButton()
    {
        var seeListButton = new SmallPrimaryButton
        {
            Text = _viewmodel.SeeListButtonText,
            Command = _viewmodel.OpenListOfDRATEDEXProductsWithNewUICommand
        };
        // The button uses the same path as the description, so the two show and hide together
        // whenever they share an inherited context.
        seeListButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShouldShowToggleAndButton"));
        return seeListButton;
    }
}
