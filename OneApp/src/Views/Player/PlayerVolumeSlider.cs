/*
 * Adapts the shared volume slider to the player. It binds to a PlayerVolumeSliderViewModel and
 * restyles its track and Lottie icon for multiroom and light mode. When a pan starts, it marks the
 * view model as sliding and turns off swiping on the nearest enclosing IPlayerView, which it finds
 * by walking up the parent chain; when the pan ends, it reverses both. The accessibility
 * description is bound to the view model's value, so screen readers announce the current volume.
 */
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.Views.Sliders;
using OneApp.Core.Entities.VolumeSettings;
using OneApp.Core.Models.Animation;
using OneApp.Logging;
using OneApp.Pages.Player;
using OneApp.Strings;
using OneApp.Styles;
using OneApp.ViewModels.Player;

namespace OneApp.Views.Player;

public class PlayerVolumeSlider : VolumeSlider
{
    #region Variables

    public static readonly BindableProperty IsMultiroomProperty = BindableProperty.Create(nameof(IsMultiroom),
        typeof(bool), typeof(PlayerVolumeSlider), null, propertyChanged: OnIsMultiroomChanged);

    public static readonly BindableProperty IsLightModeProperty = BindableProperty.Create(nameof(IsLightMode),
        typeof(bool), typeof(PlayerVolumeSlider), null, propertyChanged: OnIsLightModeChanged);

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(PlayerVolumeSlider));

    private PlayerVolumeSliderViewModel _viewModel;
    /// <summary>
    /// Cached after the first successful ancestor search; if no IPlayerView encloses the slider, it
    /// stays null and the search repeats at each pan start.
    /// </summary>
    private IPlayerView _parentSwipeView;

    #endregion
    
    #region Properties

    public bool IsMultiroom
    {
        get => (bool)GetValue(IsMultiroomProperty);
        set => SetValue(IsMultiroomProperty, value);
    }

    public bool IsLightMode
    {
        get => (bool)GetValue(IsLightModeProperty);
        set => SetValue(IsLightModeProperty, value);
    }

    #endregion
    
    #region Constructor

    public PlayerVolumeSlider(PlayerVolumeSliderViewModel viewModel)
    {
        _viewModel = viewModel;
        BindingContext = viewModel;

        this.SetBinding(IsMultiroomProperty, nameof(PlayerVolumeSliderViewModel.IsMultiroom));

        // The doubled braces leave a literal {0} in the format, so a Value of 35 is announced as
        // the resource text, a colon, a space and 35.
        this.SetBinding(AccessibilityBehaviour.DescriptionProperty, nameof(PlayerVolumeSliderViewModel.Value),
            stringFormat: $"{FeatureResources.ProductTutorialTelveroE8SportFourthStepTitle}: {{0}}");
    }

    #endregion
    
    #region Layout

    /// <summary>
    /// After the base layout is built, the value fill and icon get their default dark, grey look;
    /// the property callbacks below overwrite these when IsMultiroom or IsLightMode changes.
    /// </summary>
    protected override void SetupLayout()
    {
        base.SetupLayout();

        // Set self
        SetupSelf();

        // Set Icon Type
        _valueBackgroundView.BackgroundColor = RalvinexColors.SelectedBlack;
        _animationIcon.AnimationType = LottieAnimationTypes.VolumeGrey;
    }

    #endregion

    #region Panning

    /// <summary>
    /// Disables the parent's swipe so dragging the slider doesn't also swipe the player; the parent
    /// is looked up here rather than in the constructor because Parent is only set once the slider
    /// is in the visual tree.
    /// </summary>
    protected override void OnStartPanning()
    {
        base.OnStartPanning();

        if (_viewModel != null)
        {
            _viewModel.IsSliding = true;
        }

        if (_parentSwipeView == null)
        {
            GetSwipeDownParent();
        }

        if (_parentSwipeView != null)
        {
            _parentSwipeView.IsSwipeEnabled = false;
        }
    }

    /// <summary>
    /// Undoes both steps of OnStartPanning; if no IPlayerView ancestor was found, the swipe step is
    /// skipped.
    /// </summary>
    protected override void OnCompletePanning(double movedX)
    {
        base.OnCompletePanning(movedX);

        if (_viewModel != null)
        {
            _viewModel.IsSliding = false;
        }

        if (_parentSwipeView != null)
        {
            _parentSwipeView.IsSwipeEnabled = true;
        }
    }

    #endregion

    #region Bindable Properties

    /// <summary>
    /// Multiroom switches to a yellow track at 30% alpha with a solid yellow value fill and a
    /// yellow icon; otherwise it uses the dark track, HighlightBlack fill and grey icon.
    /// </summary>
    private static void OnIsMultiroomChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is PlayerVolumeSlider volumeSlider && newValue is bool isMultiroom)
        {
            volumeSlider.Grid.BackgroundColor =
                isMultiroom ? RalvinexColors.RalvinexYellow.MultiplyAlpha(0.3f) : RalvinexColors.SelectedBlack;
            volumeSlider._valueBackgroundView.BackgroundColor =
                isMultiroom ? RalvinexColors.RalvinexYellow : RalvinexColors.HighlightBlack;
            volumeSlider.UpdateAnimationType(isMultiroom
                ? LottieAnimationTypes.VolumeYellow
                : LottieAnimationTypes.VolumeGrey);
        }
    }
    
    /// <summary>
    /// Light mode recolours much as multiroom does but with a grey track, and it also adds
    /// ValueView to the grid's first cell with 24 units of horizontal padding.
    /// </summary>
    private static void OnIsLightModeChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is PlayerVolumeSlider volumeSlider && newValue is bool isLightMode)
        {
            volumeSlider.Grid.BackgroundColor =
                isLightMode ? RalvinexColors.ActionGrey : RalvinexColors.SelectedBlack;
            volumeSlider._valueBackgroundView.BackgroundColor =
                isLightMode ? RalvinexColors.RalvinexYellow : RalvinexColors.HighlightBlack;
            volumeSlider._animationIcon.AnimationType = isLightMode
                ? LottieAnimationTypes.VolumeYellow
                : LottieAnimationTypes.VolumeGrey;
            volumeSlider.Grid.Add(volumeSlider.ValueView, 0, 0);
            volumeSlider.ValueView.Padding = new Thickness(24,0);
        }
    }
    
    #endregion
    
    #region Private Methods
    
    private void SetupSelf()
    {
        Grid.BackgroundColor = RalvinexColors.ActionBlack;
        
        Margin = new Thickness(4, 4, 16, 4);
        
        StrokeThickness = 0;
        StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle
        {
            CornerRadius = 8
        };
    }
    
    /// <summary>
    /// Starts at the direct parent and stops at the first IPlayerView, so the nearest enclosing
    /// player view is the one whose swipe gets toggled.
    /// </summary>
    private void GetSwipeDownParent()
    {
        Element parent = Parent;

        while (parent != null)
        {
            if (parent is IPlayerView view)
            {
                _parentSwipeView = view;
                return;
            }
            
            parent = parent.Parent;
        }
    }
    
    #endregion
}
