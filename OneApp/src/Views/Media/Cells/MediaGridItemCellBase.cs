/*
 * Builds a tappable media grid tile from a stacked image area, a title and a two-line description,
 * all driven by one bound view model. The image area is a Grid holding an initials view under a
 * media image view, both made by virtual factories that subclasses override to size them. The
 * cell's tap gesture and Android accessibility command both bind to Command and CommandParameter.
 * Each child gets its own context from a sub-property such as ImageVM or TitleVM once
 * AttachViewModel sets the cell's context.
 */
using Microsoft.Maui.Controls;
using OneApp.Controls.Helpers;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.Media;
using OneApp.ViewModels.Media;
using OneApp.Views.Images;

namespace OneApp.Views.Media.Cells;

public class MediaGridItemCellBase : ContentView
{
    private readonly TapGestureRecognizer _tapGestureRecognizer;
    private readonly MediaImageView _mediaImageView;
    private readonly B12Label _titleLabel;
    private readonly B21Label _descriptionLabel;
    private readonly InitialsView _initialsView;

    public MediaGridItemCellBase()
    {
        VerticalOptions = LayoutOptions.Start;

        _tapGestureRecognizer = new TapGestureRecognizer();
        GestureRecognizers.Add(_tapGestureRecognizer);

        // root stack
        RootStack = new StackLayout
        {
            VerticalOptions = LayoutOptions.Start,
            Spacing = 0
        };

        Content = RootStack;

        // image stack
        var imageStack = new Grid();
        // The initials view is added first, so the image view added next is drawn on top of it in
        // the same Grid cell.
        _initialsView = CreateInitialsView();
        imageStack.Children.Add(_initialsView);
        _mediaImageView = CreateImageView();
        imageStack.Children.Add(_mediaImageView);
        RootStack.Children.Add(imageStack);
        // The tile's accessibility description follows the title text of the bound view model.
        RootStack.SetBinding(AccessibilityBehaviour.DescriptionProperty, "TitleVM.Text");

        // title label
        _titleLabel = new B12Label {Margin = new Thickness(0, 8, 0, 0) };
        RootStack.Children.Add(_titleLabel);

        // description label
        _descriptionLabel = new B21Label {Margin = new Thickness(0, 2, 0, 0), MaxLines = 2 };
        RootStack.Children.Add(_descriptionLabel);

        // bindings setup
        SetupBindings();
    }

    protected StackLayout RootStack { get; }

    public void AttachViewModel(MediaGridItemCellViewModel viewModel)
    {
        BindingContext = viewModel;
    }

    /// <summary>
    /// Called from the base constructor, so an override runs before the derived constructor body
    /// and must not rely on state that body sets.
    /// </summary>
    protected virtual MediaImageView CreateImageView()
    {
        return new MediaImageView(-1);
    }

    protected virtual InitialsView CreateInitialsView()
    {
        return new InitialsView(-1);
    }

    /// <summary>
    /// Must run after every child field is assigned in the constructor, since each binding here
    /// touches those fields.
    /// </summary>
    private void SetupBindings()
    {
        ControlBaseBinder.SetupControlBaseBindings(this);

        _tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "Command");
        _tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, "CommandParameter");

        this.SetBinding(AccessibilityBehaviour.AndroidCommandProperty, "Command");
        this.SetBinding(AccessibilityBehaviour.AndroidCommandParameterProperty, "CommandParameter");

        // Rebinding a child's BindingContext to a sub-property makes that child's own bindings
        // resolve against that sub-view-model.
        _mediaImageView.SetBinding(BindingContextProperty, "ImageVM");
        _titleLabel.SetupBindings();
        _titleLabel.SetBinding(BindingContextProperty, "TitleVM");

        _descriptionLabel.SetupBindings();
        _descriptionLabel.SetBinding(BindingContextProperty, "DescriptionVM");

        ControlBaseBinder.SetupControlBaseBindings(_initialsView);
        _initialsView.SetBinding(BindingContextProperty, "InitialsVM");
    }
}
