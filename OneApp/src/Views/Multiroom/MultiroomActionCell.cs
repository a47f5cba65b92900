/*
 * A list cell that shows one speaker's multiroom status as a badge in its top-right corner, with a
 * volume bar behind it that can be dragged sideways. The bound State goes through OnStateChanged,
 * which either lays out a final look at once (the Init methods) or animates between the
 * disconnected, loading and connected looks. _shownState records which look is really on screen.
 * After each animation, CheckState replays a transition if State moved on while it ran. The touch
 * effect drives both volume dragging and tap detection, and it switches off scrolling in the
 * parent list and swiping in an enclosing player view while a finger is down.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;
using MPowerKit.Lottie;
using OneApp.Controls.Effects;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Core.Models;
using OneApp.Core.Models.Animation;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Multiroom;
using OneApp.Logging;
using OneApp.Pages.Player;
using OneApp.Styles;
using OneApp.ViewModels.Multiroom;

namespace OneApp.Views.Multiroom;

public class MultiroomActionCell : ProductHeroActionCellBase {
    /// <summary>
    /// Bound to the view model's State in SetupSelf. The default None is ignored by OnStateChanged,
    /// so a cell with no state keeps whatever look it already has.
    /// </summary>
    public static readonly BindableProperty StateProperty =
        BindableProperty.Create("State", typeof(MultiroomState), typeof(MultiroomActionCell), MultiroomState.None,
            BindingMode.OneWay, null, OnStateChanged);

    /// <summary>
    /// When false, every transition skips its animation and applies the matching Init layout at
    /// once.
    /// </summary>
    public static readonly BindableProperty ShouldAnimateProperty =
        BindableProperty.Create("ShouldAnimate", typeof(bool), typeof(MultiroomActionCell), false,
            BindingMode.OneWay);

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(MultiroomActionCell));
    private const double _midImageX = 32;
    private const double _midImageY = 32;
    /// <summary>
    /// Serves as the badge margin, the badge corner radius, the animation circle's resting size,
    /// and the drag distance after which list scrolling is switched off.
    /// </summary>
    private const double _startSize = 10;
    /// <summary>
    /// Length of each main transition phase in milliseconds; short 50 ms fades come before or after
    /// it.
    /// </summary>
    private const uint _animationTime = 350;
    /// <summary>
    /// Width changes smaller than this are ignored in OnSizeAllocated, so sub-pixel layout jitter
    /// does not reprocess the cell.
    /// </summary>
    private const double SizeTolerance = 0.5;

    private TouchBOEffect _touchEffect;
    /// <summary>
    /// The list found in OnParentSet; its scrolling is switched off during horizontal volume drags.
    /// </summary>
    private DisabledCollectionView? _parent;
    /// <summary>
    /// Last width that was accepted; it converts drag distance into a volume percentage.
    /// </summary>
    private double _width;
    private double _startVolume;
    /// <summary>
    /// Guard shared by all Animate methods: a transition asked for while another runs is skipped,
    /// and the later CheckState catches up.
    /// </summary>
    private bool _isAnimating;
    private Point? _startMovePoint;
    /// <summary>
    /// Set on press and cleared once the pointer moves more than 5 units, so a drag is never
    /// treated as a tap.
    /// </summary>
    private bool _isClick;
    private IPlayerView? _parentSwipeView;
    private readonly VolumeIndicator _volumeIndicator = new VolumeIndicator();
    private readonly FontImageView _multiroomIcon = new FontImageView();
    private readonly Border _multiroomIconContainer = new Border();
    private readonly AppAnimationView _loadingAnimationView = new AppAnimationView();
    private readonly AppAnimationView _lightLoadingAnimationView = new AppAnimationView();
    private readonly Border _animationCircle = new Border();
    private readonly Border _disconnectedCircle = new Border();
    /// <summary>
    /// The look currently on screen. It can differ from State while an animation is still running
    /// or was skipped.
    /// </summary>
    private MultiroomState _shownState = MultiroomState.Disconnected;
    /// <summary>
    /// Starts two seconds in the past so the very first tap passes the two-second throttle in
    /// OnTouch.
    /// </summary>
    private DateTime _lastClick = DateTime.Now.AddSeconds(-2);
    /// <summary>
    /// Starts ten seconds in the past so the first move from loading to connected is not held back
    /// by the two-second minimum.
    /// </summary>
    private DateTime _startJoin = DateTime.Now.AddSeconds(-10);

    /// <summary>
    /// Scale factor for the 10-unit circle. For example, a width of 300 gives scale 60, so the
    /// circle becomes 600 units across, twice the cell width, enough to flood the whole cell with
    /// yellow.
    /// </summary>
    private double AnimationCircleBigSize => Width / 5;

    /// <summary>
    /// Children are added in this order, so the expanding circle is drawn under the outline circle,
    /// the badge and the spinners added after it.
    /// </summary>
    public MultiroomActionCell() : base(false) {
        this.CornerRadius = 8;

        _touchEffect = new TouchBOEffect();
        _touchEffect.TouchAction += OnTouch;
        Effects.Add(_touchEffect);

        SetupCircle();
        SetupDisconnectedCircle();
        SetupMultiroomIcon();
        SetupSpinners();
    }

    public MultiroomState State {
        get => (MultiroomState)GetValue(StateProperty);
        set => SetValue(StateProperty, value);
    }

    public bool ShouldAnimate {
        get => (bool)GetValue(ShouldAnimateProperty);
        set => SetValue(ShouldAnimateProperty, value);
    }

    public double ProgressPercentage {
        get => _volumeIndicator.ProgressPercentage;
        set => _volumeIndicator.ProgressPercentage = value;
    }

    /// <summary>
    /// Unhooks the touch handler so the effect stops calling into this cell.
    /// </summary>
    public void Dispose() {
        _touchEffect.TouchAction -= OnTouch;
    }

    /// <summary>
    /// base.OnTapped is called from OnTouch instead, once the tap has passed the movement and
    /// two-second checks.
    /// </summary>
    protected override void OnTapped() {
        // All handled by touch handling below or BindingContext
    }

    protected override void OnParentSet() {
        base.OnParentSet();
        // Only the direct parent and the grandparent are checked for the list.
        _parent = Parent as DisabledCollectionView ?? Parent?.Parent as DisabledCollectionView;
    }

    protected override void OnBindingContextChanged() {
        base.OnBindingContextChanged();

        // A recycled cell can carry the previous item's look; when the new view model's state
        // differs from what is shown, the cell resets at once instead of animating.
        if (BindingContext is PlayerMultiroomActionCellViewModel multiroomViewModel && multiroomViewModel.State != _shownState) {
            SetInitState();
        }
    }

    protected override void OnSizeAllocated(double width, double height) {
        base.OnSizeAllocated(width, height);

        // For example, going from 300 to 300.3 is ignored, while going from 300 to 301 updates
        // _width and the volume bar.
        if (Math.Abs(width - _width) > SizeTolerance) {
            // A width below 1 means this is the first real layout. The Init layouts depend on
            // Width (the circle scale and the right-side margin), and the Animate methods do
            // nothing while Width is 0, so the state is applied again here.
            if (_width < 1) {
                // In order to process init state values for the animation cell if it's width is not set at first
                SetInitState();
            }

            _width = width;
            if (width > 0) {
                _volumeIndicator.SetWidth(width);
            }
        }
    }

    protected override void SetupSelf() {
        BackgroundColor = RalvinexColors.RalvinexBlack;
        base.SetupSelf();

        // Both properties bind to view model properties of the same names; a State change then
        // runs OnStateChanged.
        SetBinding(StateProperty, new Binding("State"));
        SetBinding(ShouldAnimateProperty, new Binding("ShouldAnimate"));
    }

    protected override void SetupDesign() {
        // Progress bar in the back
        _volumeIndicator.SetBinding(VolumeIndicator.ProductInfoProperty, new Binding("ProductInfo"));
        // Two-way, so ProgressPercentage values written while dragging flow back into the view
        // model's VolumePercentage.
        _volumeIndicator.SetBinding(VolumeIndicator.ProgressPercentageProperty, new Binding("VolumePercentage", BindingMode.TwoWay));
        this.Add(_volumeIndicator, 0, 3, 0, 2);

        base.SetupDesign();

        TitleLabel.TextColor = Colors.White;
    }

    /// <summary>
    /// Static change callback, async void so that it can await animations. The switch is keyed on
    /// the previous bound value, not on _shownState, and CheckState later corrects any gap between
    /// the two.
    /// </summary>
    private static async void OnStateChanged(BindableObject bindable, object oldValue, object newValue) {
        if (bindable is not MultiroomActionCell cell || oldValue is not MultiroomState oldState || newValue is not MultiroomState state) {
            return;
        }

        // Skips None and any state whose look is already on screen, for example after SetInitState
        // has already applied it.
        if (state == cell._shownState || state == MultiroomState.None) {
            return;
        }

        _logger.Debug(() => $"------------State changed from: {oldValue} to: {newValue}, shownState: {cell._shownState}, with name: {cell.TitleLabel.Text}");
        // Blocked and Disabled have no animated exit; every target from them is applied at once.
        // Disabled maps to the leader badge (InitLeader) and Blocked maps to the dimmed look
        // (InitDisabled).
        switch (oldState) {
            case MultiroomState.Blocked:
            case MultiroomState.Disabled:
                switch (state) {
                    case MultiroomState.Connected:
                        cell.InitConnected();
                        break;
                    case MultiroomState.Disconnected:
                        cell.InitDisconnected();
                        break;
                    case MultiroomState.Blocking:
                        // _shownState must be set before InitLoading, because InitLoading picks
                        // the spinner from it: Blocking shows the thin one, Joining the thick one.
                        cell._shownState = MultiroomState.Blocking;
                        cell.InitLoading();
                        break;
                    case MultiroomState.Joining:
                        cell._shownState = MultiroomState.Joining;
                        cell.InitLoading();
                        break;
                    case MultiroomState.Disabled:
                        cell.InitLeader();
                        break;
                    case MultiroomState.Blocked:
                        cell.InitDisabled();
                        break;
                }

                break;
            case MultiroomState.Disconnected:
                if (state == MultiroomState.Connected) {
                    // Two steps, with runCheck false on the first, so CheckState runs only after
                    // the cell has reached its final connected look and not at the loading
                    // midpoint.
                    await cell.AnimateFromDisconnectedToLoading(false);
                    await cell.AnimateFromLoadingToConnected();
                } else if (state == MultiroomState.Blocking || state == MultiroomState.Joining) {
                    // Records when loading began, so AnimateFromLoadingToConnected can keep the
                    // spinner visible for at least two seconds.
                    cell._startJoin = DateTime.Now;
                    await cell.AnimateFromDisconnectedToLoading();
                } else if (state == MultiroomState.Disabled) {
                    cell.InitLeader();
                } else if (state == MultiroomState.Blocked) {
                    cell.InitDisabled();
                }

                break;
            case MultiroomState.Connected:
                if (state == MultiroomState.Blocking || state == MultiroomState.Joining) {
                    await cell.AnimateFromConnectedToLoading();
                } else if (state == MultiroomState.Disconnected) {
                    // Passes through the loading look first so the outline circle can fade back
                    // in. Only the second step checks the state afterwards.
                    await cell.AnimateFromConnectedToLoading(false);
                    await cell.AnimateFromLoadingToDisconnected();
                } else if (state == MultiroomState.Disabled) {
                    cell.InitLeader();
                } else if (state == MultiroomState.Blocked) {
                    cell.InitDisabled();
                }

                break;
            case MultiroomState.Blocking:
            case MultiroomState.Joining:
                if (state == MultiroomState.Connected) {
                    await cell.AnimateFromLoadingToConnected();
                } else if (state == MultiroomState.Disconnected) {
                    await cell.AnimateFromLoadingToDisconnected();
                } else if (state == MultiroomState.Disabled) {
                    cell.InitLeader();
                } else if (state == MultiroomState.Blocked) {
                    cell.InitDisabled();
                }

                break;
        }
    }

    /// <summary>
    /// Applies the current State with no animation. None matches no case and leaves the look
    /// unchanged.
    /// </summary>
    private void SetInitState() {
        switch (State) {
            case MultiroomState.Connected:
                InitConnected();
                break;
            case MultiroomState.Disabled:
                InitLeader();
                break;
            case MultiroomState.Disconnected:
                InitDisconnected();
                break;
            case MultiroomState.Blocking:
                _shownState = MultiroomState.Blocking;
                InitLoading();
                break;
            case MultiroomState.Joining:
                _shownState = MultiroomState.Joining;
                InitLoading();
                break;
            case MultiroomState.Blocked:
                InitDisabled();
                break;
        }
    }

    /// <summary>
    /// Hides every badge view, resets the circle to scale 1, and dims the title and image to 0.3.
    /// </summary>
    private void InitDisabled() {
        _volumeIndicator.ShowProgress = false;
        _animationCircle.Scale = 1;
        _loadingAnimationView.Opacity = 0;
        _lightLoadingAnimationView.Opacity = 0;
        _animationCircle.Opacity = 0;
        _multiroomIconContainer.Opacity = 0;
        _disconnectedCircle.Opacity = 0;
        _shownState = MultiroomState.Blocked;

        SetDisabledState();
    }

    /// <summary>
    /// Keeps the circle at full scale, so the cell shows the yellow flood behind a spinner. Callers
    /// set _shownState first, because it chooses which spinner appears.
    /// </summary>
    private void InitLoading() {
        _volumeIndicator.ShowProgress = false;
        _animationCircle.Scale = AnimationCircleBigSize;
        if (_shownState == MultiroomState.Blocking) {
            _loadingAnimationView.Opacity = 1;
            _lightLoadingAnimationView.Opacity = 0;
        }
        else {
            _loadingAnimationView.Opacity = 0;
            _lightLoadingAnimationView.Opacity = 1;
        }

        _animationCircle.Opacity = 1;
        _multiroomIconContainer.Opacity = 0;
        _disconnectedCircle.Opacity = 0;

        SetMultiroomIconForFollowers();
        SetAnimationCircleLeft();
        SetEnabledState();
    }

    /// <summary>
    /// Only the outline circle stays visible; the volume bar and yellow badge are hidden.
    /// </summary>
    private void InitDisconnected() {
        _volumeIndicator.ShowProgress = false;
        _animationCircle.Scale = 1;
        _loadingAnimationView.Opacity = 0;
        _lightLoadingAnimationView.Opacity = 0;
        _animationCircle.Opacity = 0;
        _multiroomIconContainer.Opacity = 0;
        _disconnectedCircle.Opacity = 1;

        SetMultiroomIconForFollowers();
        SetAnimationCircleLeft();
        _shownState = MultiroomState.Disconnected;

        SetEnabledState();
    }

    /// <summary>
    /// Shows the yellow follower badge and the volume bar, and puts the circle back at its left
    /// resting spot for the next expansion.
    /// </summary>
    private void InitConnected() {
        _volumeIndicator.ShowProgress = true;
        _animationCircle.Scale = 1;
        _loadingAnimationView.Opacity = 0;
        _lightLoadingAnimationView.Opacity = 0;
        _animationCircle.Opacity = 0;
        _multiroomIconContainer.Opacity = 1;
        _disconnectedCircle.Opacity = 0;

        SetMultiroomIconForFollowers();
        SetAnimationCircleLeft();
        _shownState = MultiroomState.Connected;

        SetEnabledState();
    }

    /// <summary>
    /// Like InitConnected but with the larger leader icon. It leaves the circle's position as it
    /// is.
    /// </summary>
    private void InitLeader() {
        _volumeIndicator.ShowProgress = true;
        _animationCircle.Scale = 1;
        _loadingAnimationView.Opacity = 0;
        _lightLoadingAnimationView.Opacity = 0;
        _animationCircle.Opacity = 0;
        _multiroomIconContainer.Opacity = 1;
        _disconnectedCircle.Opacity = 0;

        SetMultiroomIconForLeader();
        _shownState = MultiroomState.Disabled;

        SetEnabledState();
    }


    /// <summary>
    /// A 20x20 box with corner radius 10 renders as a circle, matching the outline circle in the
    /// same grid cell.
    /// </summary>
    private void SetMultiroomIconForFollowers() {
        _multiroomIcon.FontImage = FontImageEnum.MultiroomBlock;
        _multiroomIcon.FontSize = 20;
        _multiroomIconContainer.Margin = new Thickness(_startSize, 8);
        _multiroomIconContainer.StrokeThickness = 0;
        _multiroomIconContainer.StrokeShape = new RoundRectangle {
            CornerRadius = _startSize
        };
        _multiroomIconContainer.WidthRequest = 20;
        _multiroomIconContainer.HeightRequest = 20;
    }

    /// <summary>
    /// The leader badge is 24x24 with corner radius 12, so it is still a circle, with smaller
    /// margins so it stays in the corner.
    /// </summary>
    private void SetMultiroomIconForLeader() {
        _multiroomIcon.FontImage = FontImageEnum.MultiroomLeader;
        _multiroomIcon.FontSize = 22;
        _multiroomIconContainer.Margin = new Thickness(8, 6);
        _multiroomIconContainer.StrokeThickness = 0;
        _multiroomIconContainer.StrokeShape = new RoundRectangle {
            CornerRadius = 12
        };
        _multiroomIconContainer.WidthRequest = 24;
        _multiroomIconContainer.HeightRequest = 24;
    }

    private void SetAnimationCircleLeft() {
        // Top-left margins of 27 place the circle where the expansion grows from.
        _animationCircle.Margin = new Thickness(_startSize + 17, _startSize + 17, 0, 0);
    }

    private void SetAnimationCircleRight() {
        // Moves the circle near the right-hand badge so it shrinks onto it. For example, a width
        // of 300 gives a left margin of 280 and a top margin of 18.
        _animationCircle.Margin = new Thickness(Width - (_startSize * 2), _startSize + 8, 0, 0);
    }

    private void SetDisabledState() {
        TitleLabel.Opacity = 0.3;
        CustomImage.Opacity = 0.3;
    }

    private void SetEnabledState() {
        TitleLabel.Opacity = 1;
        CustomImage.Opacity = 1;
    }

    /// <summary>
    /// Fades the small circle in, then grows it to full scale while the thin spinner fades in and
    /// the outline fades out. It records Blocking as shown whichever loading state was asked for.
    /// runCheck is false when another step follows right after.
    /// </summary>
    private async Task AnimateFromDisconnectedToLoading(bool runCheck = true) {
        if (Width > 0 && !_isAnimating) {
            if (ShouldAnimate) {
                _isAnimating = true;
                await _animationCircle.FadeTo(1, 50);
                await Task.WhenAll(
                    _animationCircle.ScaleTo(AnimationCircleBigSize, _animationTime, Easing.SinIn),
                    _loadingAnimationView.FadeTo(1, _animationTime),
                    _disconnectedCircle.FadeTo(0, _animationTime));
                // Cleared only after the awaited animations, so any transition asked for during
                // them is skipped until CheckState runs.
                _shownState = MultiroomState.Blocking;
                _isAnimating = false;
            }
            else {
                _shownState = MultiroomState.Blocking;
                InitLoading();
            }

            if (runCheck) {
                //Check if current state is the right one
                CheckState();
            }
        }
    }

    /// <summary>
    /// Reverses the expansion: the volume bar hides first, both spinners fade out, and the circle
    /// shrinks while the outline returns. The circle then fades out at scale 1.
    /// </summary>
    private async Task AnimateFromLoadingToDisconnected(bool runCheck = true) {
        if (Width > 0 && !_isAnimating) {
            if (ShouldAnimate) {
                _isAnimating = true;
                _volumeIndicator.ShowProgress = false;
                await Task.WhenAll(
                    _loadingAnimationView.FadeTo(0, _animationTime),
                    _lightLoadingAnimationView.FadeTo(0, _animationTime),
                    _animationCircle.ScaleTo(1, _animationTime, Easing.SinOut),
                    _disconnectedCircle.FadeTo(1, _animationTime));
                await _animationCircle.FadeTo(0, 50);
                _shownState = MultiroomState.Disconnected;
                _isAnimating = false;
            }
            else {
                InitDisconnected();
            }

            if (runCheck) {
                //Check if current state is the right one
                CheckState();
            }
        }
    }

    /// <summary>
    /// Shrinks the flooded circle onto the right-side badge while the badge fades in and the
    /// spinners fade out. The circle then fades and goes back to its left spot before the volume
    /// bar appears.
    /// </summary>
    private async Task AnimateFromLoadingToConnected(bool runCheck = true) {
        if (Width > 0 && !_isAnimating) {
            if (ShouldAnimate) {
                // Min delay to see all animations
                if (_startJoin > DateTime.Now.AddSeconds(-2)) {
                    await Task.Delay(2000);
                }

                _isAnimating = true;
                SetAnimationCircleRight();
                await Task.WhenAll(
                    _animationCircle.ScaleTo(1, _animationTime, Easing.SinOut),
                    _multiroomIconContainer.FadeTo(1, _animationTime),
                    _loadingAnimationView.FadeTo(0, _animationTime),
                    _lightLoadingAnimationView.FadeTo(0, _animationTime));
                await _animationCircle.FadeTo(0, 50);
                _volumeIndicator.ShowProgress = true;
                SetAnimationCircleLeft();
                _shownState = MultiroomState.Connected;
                _isAnimating = false;
            }
            else {
                InitConnected();
            }

            if (runCheck) {
                //Check if current state is the right one
                CheckState();
            }
        }
    }

    /// <summary>
    /// Swaps the badge for the thick spinner. Unlike InitLoading, it does not show or scale the
    /// circle, and the shown state becomes Joining.
    /// </summary>
    private async Task AnimateFromConnectedToLoading(bool runCheck = true) {
        if (Width > 0 && !_isAnimating) {
            if (ShouldAnimate) {
                _isAnimating = true;
                _volumeIndicator.ShowProgress = false;
                await Task.WhenAll(
                    _lightLoadingAnimationView.FadeTo(1, _animationTime),
                    _multiroomIconContainer.FadeTo(0, _animationTime));

                SetAnimationCircleLeft();
                _shownState = MultiroomState.Joining;
                _isAnimating = false;
            }
            else {
                _shownState = MultiroomState.Joining;
                InitLoading();
            }

            if (runCheck) {
                //Check if current state is the right one
                CheckState();
            }
        }
    }

    /// <summary>
    /// Runs after an animation and compares the look on screen with the current State, using the
    /// same transitions as OnStateChanged but keyed on _shownState. Pairs not listed here leave the
    /// display as it is.
    /// </summary>
    private async void CheckState() {
        if (_shownState != State) {
            switch (_shownState) {
                case MultiroomState.Disconnected:
                    if (State == MultiroomState.Connected) {
                        await AnimateFromDisconnectedToLoading(false);
                        await AnimateFromLoadingToConnected();
                    }
                    else if (State == MultiroomState.Blocking) {
                        await AnimateFromDisconnectedToLoading();
                    }
                    else if (State == MultiroomState.Disabled) {
                        InitLeader();
                    }

                    break;
                case MultiroomState.Connected:
                    if (State == MultiroomState.Joining) {
                        await AnimateFromConnectedToLoading();
                    }
                    else if (State == MultiroomState.Disconnected) {
                        await AnimateFromConnectedToLoading(false);
                        await AnimateFromLoadingToDisconnected();
                    }
                    else if (State == MultiroomState.Disabled) {
                        InitLeader();
                    }

                    break;
                case MultiroomState.Blocking:
                case MultiroomState.Joining:
                    if (State == MultiroomState.Connected) {
                        await AnimateFromLoadingToConnected();
                    }
                    else if (State == MultiroomState.Disconnected) {
                        await AnimateFromLoadingToDisconnected();
                    }
                    else if (State == MultiroomState.Disabled) {
                        InitLeader();
                    }

                    break;
            }
        }
    }

    private void OnTouch(object sender, TouchBOEventArgs args) {
        switch (args.Type) {
            case TouchBOActionType.Entered:
            // Finds the player view once, then switches off its swipe so that a horizontal drag on
            // this cell does not also swipe the player.
            case TouchBOActionType.Pressed:
                if (_parentSwipeView == null) {
                    GetSwipeDownParent();
                }

                if (_parentSwipeView != null) {
                    _parentSwipeView.IsSwipeEnabled = false;
                }

                // The volume can only be dragged when the bar is shown, which is the Connected and
                // Disabled states.
                if (State == MultiroomState.Connected || State == MultiroomState.Disabled) {
                    _volumeIndicator.IsSliding = true;
                }

                // The starting volume and point are recorded so each move is measured from the
                // press, not from the previous move.
                _startVolume = ProgressPercentage;
                _startMovePoint = args.Location;
                _isClick = true;
                break;
            case TouchBOActionType.Moved:
                if (State != MultiroomState.Connected && State != MultiroomState.Disabled) {
                    break;
                }

                if (_startMovePoint != null) {
                    var diff = args.Location.X - _startMovePoint.Value.X;
                    // List scrolling is switched off only after more than 10 units of horizontal
                    // travel, so small wobbles still let the list scroll vertically.
                    if (Math.Abs(diff) > _startSize) {
                        // Horizontal scroll gesture detected, disable parent scroll
                        if (_parent != null && _volumeIndicator.IsSliding) {
                            _parent.IsScrollEnabled = false;
                        }
                    }

                    CheckIfStillClick(args.Location);
                    if (_volumeIndicator.IsSliding) {
                        // For example, a width of 200, a start of 40% and a 50-unit drag to the
                        // right give 40 + 50/200*100 = 65%.
                        ProgressPercentage = _startVolume + (diff / _width * 100);
                        _volumeIndicator.SetProgress();
                    }
                }

                break;
            case TouchBOActionType.Released:
            case TouchBOActionType.Exited:
            case TouchBOActionType.Cancelled:
                // Swipe and scroll are restored on release, exit and cancel alike, so neither
                // stays disabled after the gesture ends.
                if (_parentSwipeView != null) {
                    _parentSwipeView.IsSwipeEnabled = true;
                }

                if (_parent != null) {
                    _parent.IsScrollEnabled = true;
                }

                CheckIfStillClick(args.Location);
                if (_isClick) {
                    // A tap counts only if the pointer stayed within 5 units and at least two
                    // seconds have passed since the last accepted tap; quicker repeat taps are
                    // dropped.
                    if (_lastClick < DateTime.Now.AddSeconds(-2)) {
                        _lastClick = DateTime.Now;
                        base.OnTapped();
                    }
                }

                _volumeIndicator.IsSliding = false;
                break;
        }
    }

    private void CheckIfStillClick(Point location) {
        if (_startMovePoint != null) {
            // Movement of more than 5 units on either axis ends the tap candidate; later moves
            // back inside do not restore it.
            if (Math.Abs(_startMovePoint.Value.X - location.X) > 5 || Math.Abs(_startMovePoint.Value.Y - location.Y) > 5) {
                _isClick = false;
            }
        }
    }

    /// <summary>
    /// A 20x20 outline with corner radius 10, using the same margin and grid cell as the follower
    /// badge, so the two overlap exactly.
    /// </summary>
    private void SetupDisconnectedCircle() {
        _disconnectedCircle.Margin = new Thickness(_startSize, 8);
        _disconnectedCircle.WidthRequest = 20;
        _disconnectedCircle.HeightRequest = 20;
        _disconnectedCircle.Stroke = RalvinexColors.HighlightBlack;
        _disconnectedCircle.StrokeThickness = 1.5;
        _disconnectedCircle.VerticalOptions = LayoutOptions.Start;
        _disconnectedCircle.HorizontalOptions = LayoutOptions.End;
        _disconnectedCircle.Opacity = 1;
        _disconnectedCircle.InputTransparent = true;
        _disconnectedCircle.StrokeShape = new RoundRectangle {
            CornerRadius = _startSize
        };
        // AddWithSpan takes row, column, row span and column span, so this sits in row 0, starting
        // at column 1 and spanning two columns.
        this.AddWithSpan(_disconnectedCircle, 0, 1, 1, 2);
    }

    /// <summary>
    /// Starts in the follower look, and hidden; the Init and Animate methods later reveal it.
    /// </summary>
    private void SetupMultiroomIcon() {
        SetMultiroomIconForFollowers();
        _multiroomIcon.TextColor = RalvinexColors.RalvinexBlack;
        _multiroomIcon.VerticalOptions = LayoutOptions.Center;
        _multiroomIcon.HorizontalOptions = LayoutOptions.Center;

        _multiroomIconContainer.BackgroundColor = RalvinexColors.RalvinexYellow;
        _multiroomIconContainer.VerticalOptions = LayoutOptions.Start;
        _multiroomIconContainer.HorizontalOptions = LayoutOptions.End;
        _multiroomIconContainer.Opacity = 0;
        _multiroomIconContainer.Content = _multiroomIcon;
        _multiroomIconContainer.InputTransparent = true;
        this.AddWithSpan(_multiroomIconContainer, 0, 1, 1, 2);
    }

    /// <summary>
    /// 10x10 with corner radius 5 gives a small circle. It spans two rows and three columns from
    /// the top-left so it can grow across the cell.
    /// </summary>
    private void SetupCircle() {
        SetAnimationCircleLeft();
        _animationCircle.WidthRequest = _startSize;
        _animationCircle.HeightRequest = _startSize;
        _animationCircle.StrokeThickness = 0;
        _animationCircle.StrokeShape = new RoundRectangle {
            CornerRadius = 5
        };
        _animationCircle.BackgroundColor = RalvinexColors.RalvinexYellow;
        _animationCircle.VerticalOptions = LayoutOptions.Start;
        _animationCircle.HorizontalOptions = LayoutOptions.Start;
        _animationCircle.Opacity = 0;
        _animationCircle.InputTransparent = true;
        this.AddWithSpan(_animationCircle, 0, 0, 2, 3);
    }

    /// <summary>
    /// Both spinners are stacked in the badge's cell and loop forever; opacity alone decides which
    /// one, if either, is visible.
    /// </summary>
    private void SetupSpinners() {
        SetSpinnerProperties(_loadingAnimationView);
        _loadingAnimationView.AnimationType = LottieAnimationTypes.WhiteThinSpinner;
        this.AddWithSpan(_loadingAnimationView, 0, 1, 1, 2);

        SetSpinnerProperties(_lightLoadingAnimationView);
        _lightLoadingAnimationView.AnimationType = LottieAnimationTypes.WhiteThickSpinner;
        this.AddWithSpan(_lightLoadingAnimationView, 0, 1, 1, 2);
    }

    private void SetSpinnerProperties(AppAnimationView spinner) {
        spinner.WidthRequest = 24;
        spinner.HeightRequest = 24;
        spinner.VerticalOptions = LayoutOptions.Start;
        spinner.HorizontalOptions = LayoutOptions.End;
        spinner.Margin = new Thickness(6);
        spinner.RepeatMode = RepeatMode.Infinite;
        spinner.Opacity = 0;
        spinner.InputTransparent = true;
    }

    /// <summary>
    /// Walks up the whole parent chain to the first IPlayerView. If none is found, the field stays
    /// null and the search runs again on the next press.
    /// </summary>
    private void GetSwipeDownParent() {
        Element? parent = Parent;
        while (parent != null) {
            if (parent is IPlayerView view) {
                _parentSwipeView = view;
                break;
            }

            // Keep looking
            parent = parent.Parent;
        }
    }
}
