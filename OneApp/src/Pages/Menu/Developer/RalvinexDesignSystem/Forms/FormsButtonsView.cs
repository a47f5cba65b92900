/*
 * Builds a developer showcase of the app's button controls in one vertical stack, which becomes
 * the archetype's Container. The constructor appends five groups in a fixed order: regular, small,
 * icon, disabled and media action buttons. Their order on screen follows that call order. Button
 * texts are copied from the view model once at construction rather than bound, so later changes to
 * those view model properties are not reflected.
 */
using OneApp.Controls.Views.Buttons;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Developer.RalvinexDesignSystem.Forms;
using OneApp.ViewModels.Media.ActionButton;
using OneApp.Views.Media.Buttons;


namespace OneApp.Pages.Menu.Developer.RalvinexDesignSystem.Forms;

/// <summary>
/// FormsButtonsView
/// </summary>
public class FormsButtonsView : ContentArchetype
{
    private readonly FormsButtonsViewModel _viewModel;
    private readonly StackLayout _stack;

    /// <summary>
    /// Create an instance of the FormsButtonsView
    /// </summary>
    public FormsButtonsView(FormsButtonsViewModel viewModel)
        : base(viewModel)
    {
        _viewModel = viewModel;

        // The stack must exist before the Add methods run, because each of them appends to _stack.
        _stack = new StackLayout();
        Container = _stack;

        AddRegularButtons();
        AddSmallButtons();
        AddIconButtons();
        AddDisabledButtons();
        AddMediaActionButtons();
    }

    private void AddRegularButtons()
    {
        var heroButton = new HeroButton()
        {
            Text = _viewModel.HeroButtonText
        };
        _stack.Children.Add(heroButton);
        
        var primaryButton = new PrimaryButton()
        {
            Text = _viewModel.PrimaryButtonText
        };
        _stack.Children.Add(primaryButton);
        
        var secondaryButton = new SecondaryButton()
        {
            Text = _viewModel.SecondaryButtonText,
        };
        _stack.Children.Add(secondaryButton);

        var destructiveButton = new DestructiveButton()
        {
            Text = _viewModel.DestructiveButtonText,
        };
        _stack.Children.Add(destructiveButton);
    }

    private void AddSmallButtons()
    {
        var heroButton = new SmallHeroButton()
        {
            Text = _viewModel.SmallHeroButtonText
        };
        _stack.Children.Add(heroButton);
        
        var primaryButton = new SmallPrimaryButton()
        {
            Text = _viewModel.SmallPrimaryButtonText
        };
        _stack.Children.Add(primaryButton);
        
        var secondaryButton = new SmallSecondaryButton()
        {
            Text = _viewModel.SmallSecondaryButtonText,
        };
        _stack.Children.Add(secondaryButton);
    }

    private void AddIconButtons()
    {
        // Both the square and the round icon button get a fresh IconButtonViewModel with the scene
        // symbol as BindingContext. SetupBindings is then called on each after that assignment.
        var iconButton = new IconButton()
        {
            BindingContext = new Controls.ViewModels.Buttons.IconButtonViewModel()
            {
                ImageType = Core.Models.Images.ImageType.SymbolScene,
            }
        };
        iconButton.SetupBindings();
        _stack.Children.Add(iconButton);
        
        var roundIconButton = new RoundIconButton()
        {
            BindingContext = new Controls.ViewModels.Buttons.IconButtonViewModel()
            {
                ImageType = Core.Models.Images.ImageType.SymbolScene,
            }
        };
        roundIconButton.SetupBindings();
        _stack.Children.Add(roundIconButton);
    }
    
    private void AddDisabledButtons()
    {
        // Uses the same four styles as AddRegularButtons, but with IsEnabled false and the
        // disabled texts, to show the disabled look.
        var heroButton = new HeroButton()
        {
            Text = _viewModel.HeroDisabledButtonText,
            IsEnabled = false,
        };
        _stack.Children.Add(heroButton);
        
        var primaryButton = new PrimaryButton()
        {
            Text = _viewModel.PrimaryDisabledButtonText,
            IsEnabled = false,
        };
        _stack.Children.Add(primaryButton);

        var secondaryButton = new SecondaryButton()
        {
            Text = _viewModel.SecondaryDisabledButtonText,
            IsEnabled = false,
        };
        _stack.Children.Add(secondaryButton);
        
        var destructiveButton = new DestructiveButton()
        {
            Text = _viewModel.DestructiveDisabledButtonText,
            IsEnabled = false,
        };
        _stack.Children.Add(destructiveButton);
    }

    private void AddMediaActionButtons()
    {
        // The nested initializer LabelVM = { Text = ... } sets Text on the LabelVM object the view
        // model already holds instead of assigning a new one. LabelVM must therefore be non-null
        // once the constructor has run.
        MediaActionButton actionButton = new(new MediaActionButtonViewModel(Core.Models.Images.ImageType.Play) { LabelVM = { Text ="Play" } });
        _stack.Children.Add(actionButton);
        
        // The toggle button is given Play and Pause images and starts with isToggled true.
        MediaActionToggleButton actionToggleButton = new(
            new MediaActionToggleButtonViewModel(Core.Models.Images.ImageType.Play, Core.Models.Images.ImageType.Pause, isToggled: true) { LabelVM = { Text ="Toggle button" } });
        _stack.Children.Add(actionToggleButton);
        
        // Each request pairs a ButtonSizeTypesEnum value with a button model, and the container
        // receives all three through MediaButtonRequests. The first and third use the dark style,
        // and only the third passes a text, "Hello!".
        var buttons = new List<MediaActionButtonContainerRequest>()
        {
            new (ButtonSizeTypesEnum.Fourth, new MediaActionButtonViewModel(Core.Models.Images.ImageType.Like, isDarkButtonStyle:true)),
            new (ButtonSizeTypesEnum.Fourth, new MediaActionButtonViewModel(Core.Models.Images.ImageType.Pause)),
            new (ButtonSizeTypesEnum.Half, new MediaActionButtonViewModel(Core.Models.Images.ImageType.Play, "Hello!", isDarkButtonStyle: true)),
        };
        
        var buttonContainer = new MediaActionButtonContainer(new MediaActionButtonContainerViewModel() { MediaButtonRequests = buttons });

        _stack.Children.Add(buttonContainer);
    }
}
