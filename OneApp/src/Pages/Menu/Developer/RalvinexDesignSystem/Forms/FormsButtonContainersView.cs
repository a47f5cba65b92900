/*
 * Shows one FooterButtonContainer between two black dividers of height 1 in a stack with zero
 * spacing, so the dividers sit flush against the container's top and bottom edges. Both buttons
 * get placeholder texts and RelayCommands (aliased as Command) whose actions do nothing, so
 * tapping them only exercises the control itself.
 */
using OneApp.Controls.Views.Buttons.Containers;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Developer.RalvinexDesignSystem.Forms;
using OneApp.Styles;

using Command = CommunityToolkit.Mvvm.Input.RelayCommand;

namespace OneApp.Pages.Menu.Developer.RalvinexDesignSystem.Forms;

/// <summary>
/// FormsButtonContainersView
/// </summary>
public class FormsButtonContainersView : ContentArchetype
{
    /// <summary>
    /// Create an instance of the FormsButtonContainersView
    /// </summary>
    public FormsButtonContainersView(FormsButtonContainersViewModel viewModel)
        : base(viewModel)
    {
        // The view model is set as the binding context explicitly before CreateContent builds the
        // children.
        BindingContext = viewModel;
        
        Content = CreateContent();
    }
    
    private View CreateContent()
    {
        var layout = new StackLayout { Spacing = 0 };

        // Top divider
        var topDivider = new BoxView
        {
            HeightRequest = 1,
            BackgroundColor = RalvinexColors.Black,
            HorizontalOptions = LayoutOptions.Fill,
        };
        
        // Bottom divider
        var bottomDivider = new BoxView
        {
            HeightRequest = 1,
            BackgroundColor = RalvinexColors.Black,
            HorizontalOptions = LayoutOptions.Fill,
        };
        
        // Footer Button Container
        var footerButtonContainer = new FooterButtonContainer
        {
            PrimaryText = "Primary text",
            SecondaryText = "Secondary text",
            PrimaryCommand = new Command(() => { }),
            SecondaryCommand = new Command(() => { }),
        };
        
        // The order of the adds sets the vertical order: top divider, container, bottom divider.
        layout.Children.Add(topDivider);
        layout.Children.Add(footerButtonContainer);
        layout.Children.Add(bottomDivider);
        
        return layout;
    }
}
