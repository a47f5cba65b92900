/*
 * Builds a vertical stack in code: a square direction picker, a centered label, a placement button
 * and two sliders, in that order. The first BeamControlViewModel that arrives as binding context
 * is kept and wired up once. The label and button use ordinary bindings. The picker only offers
 * methods, so PropertyChanged handlers push the view model's type and direction into it. User
 * picks on the picker go back through OnDirectionSelected to the view model's command, and the
 * button runs the placement command.
 */
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Graphics;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.Sliders;
using OneApp.PageModels.ZaldeLio;

namespace OneApp.Views.ZaldeLio;

public class BeamControlPage : ContentView
{

    /// <summary>
    /// Children appear in the order the Init methods add them, so changing the calls in
    /// InitializeUI reorders the page.
    /// </summary>
    StackLayout _contentStack = new StackLayout();

    internal ZaldeLioDirectionControl _zaldeLioDirectionControl;

    private B21Label _roleTextView;

    private MultiLineButton _placementMultiLineButton;

    private FloatingSlider _distanceSliderControl;

    private FloatingSlider _levelSliderControl;

    /// <summary>
    /// Assigned once, in OnBindingContextChanged, and never replaced afterwards.
    /// </summary>
    public BeamControlViewModel ViewModel { get; private set; }

    public BeamControlPage()
    {
        InitializeUI();
    }

    protected override void OnBindingContextChanged()
    {
        // Only the first view model is captured, so SetupBindings and its PropertyChanged
        // subscriptions run a single time even if the binding context changes again.
        if (ViewModel is null && BindingContext is BeamControlViewModel viewModel)
        {
            ViewModel = viewModel;
            SetupBindings();
        }
        base.OnBindingContextChanged();
    }

    private void InitializeUI()
    {
        // The control fields must exist before SetupBindings runs, and that happens only later,
        // when a view model arrives.
        InitBeoladbDirectionControl();
        InitRoleTextView();
        InitializePlacementMultiButton();
        InitSliders();
        Content = _contentStack;
    }

    private void InitSliders()
    {
        _distanceSliderControl = new FloatingSlider();
        // nameof is evaluated at compile time, so ViewModel being null here is fine. Each slider's
        // own BindingContext becomes the matching sub-object of the view model, so the slider's
        // internal bindings resolve against that object.
        _distanceSliderControl.SetBinding(BindingContextProperty, new Binding(nameof(ViewModel.DistanceSlider)));
        _contentStack.Children.Add(_distanceSliderControl);

        _levelSliderControl = new FloatingSlider();
        _levelSliderControl.SetBinding(BindingContextProperty, new Binding(nameof(ViewModel.LevelSlider)));
        _contentStack.Children.Add(_levelSliderControl);
    }

    private void InitRoleTextView()
    {
        _roleTextView = new B21Label
        {
            HorizontalOptions = LayoutOptions.Fill,
            HorizontalTextAlignment = TextAlignment.Center
        };
        _contentStack.Children.Add(_roleTextView);
    }

    private void InitBeoladbDirectionControl()
    {
        // The 300 minimums put a floor under the picker's size inside the square container below.
        _zaldeLioDirectionControl = new ZaldeLioDirectionControl
        {
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            MinimumWidthRequest = 300,
            MinimumHeightRequest = 300
        };

        // Grid for the squares control to make sure that its width and height are always the same
        var directionContainer = new Grid
        {
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Start
        };

        directionContainer.Add(_zaldeLioDirectionControl);
        // The container's height follows its width, which keeps it square: a width of 360 gives a
        // HeightRequest of 360. A width of 0, seen before the first layout, is skipped.
        directionContainer.SizeChanged += (s, e) =>
        {
            if (directionContainer.Width > 0)
            {
                directionContainer.HeightRequest = directionContainer.Width;
            }
        };
        _contentStack.Children.Add(directionContainer);
    }

    /// <summary>
    /// Detaches only the selection handler, so later taps no longer reach the view model. The
    /// PropertyChanged subscriptions made in SetupBindings stay attached.
    /// </summary>
    internal protected void OnViewUnloading()
    {
        _zaldeLioDirectionControl.DirectionSelectedByUser -= OnDirectionSelected;
    }

    private void SetupBindings()
    {
        // The same ZaldeLioRoleTitleText also feeds the button title below.
        _roleTextView.SetBinding(Label.TextProperty, nameof(ViewModel.ZaldeLioRoleTitleText));

        // The placement button is shown only when IsLeadSpeaker is false.
        _placementMultiLineButton.SetBinding(
            IsVisibleProperty,
            new Binding(nameof(ViewModel.IsLeadSpeaker), converter: new InvertedBoolConverter()));
        _placementMultiLineButton.SetBinding(MultiLineButton.TitleTextProperty, nameof(ViewModel.ZaldeLioRoleTitleText));
        _placementMultiLineButton.SetBinding(MultiLineButton.SubtitleTextProperty, nameof(ViewModel.PlacementValue));

        // Keeps the picker in step with later direction changes. A direction the current type
        // rejects is ignored by SetDirection, and the picker keeps its previous selection.
        ViewModel.PropertyChanged += (s, e) =>
        {
            if (e.PropertyName == nameof(ViewModel.ZaldeLioDirection))
            {
                _zaldeLioDirectionControl.SetDirection(ViewModel.ZaldeLioDirection);
            }
        };
        // The picker accepts input only while IsChangingDirections is true.
        _zaldeLioDirectionControl.SetBinding(
            IsEnabledProperty,
            new Binding(nameof(ViewModel.IsChangingDirections)));
        // Each type change rebuilds the picker's drawer, and a new drawer starts with no
        // selection.
        ViewModel.PropertyChanged += (s, e) =>
        {
            if (e.PropertyName == nameof(ViewModel.ZaldeLioType))
            {
                _zaldeLioDirectionControl.SetZaldeLioType(ViewModel.ZaldeLioType);
            }
        };

        // Removing the handler before adding it guarantees a single subscription.
        _zaldeLioDirectionControl.DirectionSelectedByUser -= OnDirectionSelected;
        // The type must be set before the direction: SetZaldeLioType builds a new shared
        // drawer, and SetDirection rejects directions the new type does not support.
        _zaldeLioDirectionControl.SetZaldeLioType(ViewModel.ZaldeLioType);
        _zaldeLioDirectionControl.SetDirection(ViewModel.ZaldeLioDirection);
        // Subscribing after the initial sync is harmless either way, because SetDirection never
        // raises DirectionSelectedByUser; only a completed touch does.
        _zaldeLioDirectionControl.DirectionSelectedByUser += OnDirectionSelected;
    }

    /// <summary>
    /// Forwards a user pick to the view model, but only when the command allows that direction.
    /// </summary>
    private void OnDirectionSelected(object sender, Dratedex.Models.Zaldelio.ZaldeLioDirection direction)
    {
        if (ViewModel.UserSelectedBeamCommand.CanExecute(direction))
        {
            ViewModel.UserSelectedBeamCommand.Execute(direction);
        }
    }

    private void InitializePlacementMultiButton()
    {
        _placementMultiLineButton = new MultiLineButton();
        // The command receives null as its parameter, both for CanExecute and for Execute.
        _placementMultiLineButton.Clicked += (sender, args) =>
        {
            if (ViewModel.ChangePlacementCommand.CanExecute(null))
            {
                ViewModel.ChangePlacementCommand.Execute(null);
            }
        };
        _contentStack.Children.Add(_placementMultiLineButton);
    }

}
