/*
 * A five-step hero slider whose value is the index of the selected tick, with a text side view on
 * the right and a round black thumb. A touch snaps SliderValue to the nearest tick, and each value
 * change moves the thumb so that its centre sits over that tick. Before layout has settled the
 * thumb is placed directly; afterwards it is animated. Layout counts as settled once both the tick
 * row and the thumb have reported a size change, which this class only starts listening for after
 * the base's first layout; at that point the thumb is placed for the current value.
 */
using OneApp.Controls.Effects;
using OneApp.Controls.Helpers;
using OneApp.Controls.ViewModels.Sliders.HeroSliders.Variants;
using OneApp.Controls.Views.Sliders.HeroSliders.Sides;
using OneApp.Controls.Views.Sliders.HeroSliders.Steps;
using OneApp.Controls.Views.Sliders.HeroSliders.Thumbs;
using OneApp.Logging;
using OneApp.Styles;

namespace OneApp.Controls.Views.Sliders.HeroSliders.Variants
{
    public class HeroChargeLimitSlider : HeroSliderBase
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(HeroChargeLimitSlider));
        /// <summary>
        /// The animation lasts 40 ms for each step moved, so going from step 0 to step 4 takes 160
        /// ms.
        /// </summary>
        private const uint SingleStepAnimationDurationInMs = 40;

        private readonly HeroSliderStepIndicatorsView _stepIndicators;
        private readonly HeroSliderTextSideView _rightView;
        private readonly HeroSliderEllipseThumbView _thumbView;

        private bool _initialLayoutCompleted;
        private bool _stepIndicatorsLayoutCompleted;
        private bool _thumbViewLayoutCompleted;

        public HeroChargeLimitSlider()
        {
            _stepIndicators = new HeroSliderStepIndicatorsView(5);
            _rightView = new HeroSliderTextSideView();
            _thumbView = new HeroSliderEllipseThumbView();
            _thumbView.SetEllipseColor(RalvinexColors.RalvinexBlack);
            AddStepIndicator(_stepIndicators);
            AddRightView(_rightView);
            AddThumbView(_thumbView);
        }

        private bool IsLastStepSelected => (int)SliderValue == _stepIndicators.StepIndicatorViews.Count - 1;

        public void AttachViewModel(HeroChargeLimitSliderViewModel viewModel)
        {
            BindingContext = viewModel;
            this.SetupControlBaseBindings();
            // The binding only carries the view model's value into the control.
            this.SetBinding(SliderValueProperty, "SliderValue", BindingMode.OneWay);
            _rightView.AttachViewModel(viewModel.ChargeLimitTextViewModel);
        }

        protected override void OnTouches(TouchBOEventArgs args)
        {
            var closestIndicatorView = _stepIndicators.GetClosetsIndicatorView(args);
            if (closestIndicatorView == null)
            {
                return;
            }

            // The index in the list equals the step number; for example, touching nearest the
            // third tick sets SliderValue to 2.
            var selectedIndex = _stepIndicators.StepIndicatorViews.IndexOf(closestIndicatorView);
            if (selectedIndex < 0)
            {
                return;
            }

            SliderValue = selectedIndex;
        }

        protected override async void OnSliderValueChanged(double oldValue, double newValue)
        {
            try
            {
                // Without a width no position can be worked out, so nothing moves here;
                // TryCompleteInitialLayout later places the thumb for whatever value is current at
                // that time.
                if (Content.Width <= 0)
                {
                    return;
                }

                var thumbTranslationX = GetThumbTranslationX();
                if (!_initialLayoutCompleted)
                {
                    _thumbView.TranslationX = thumbTranslationX;
                    return;
                }

                // For example, moving from step 1 to step 4 takes 3 × 40 = 120 ms, and a haptic
                // click follows once the movement finishes.
                var animationDurationInMs =
                    (uint)(Math.Abs(oldValue - newValue) * SingleStepAnimationDurationInMs);
                await _thumbView.TranslateTo(thumbTranslationX, 0, animationDurationInMs, Easing.CubicInOut);

                HapticFeedback.Perform(HapticFeedbackType.Click);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failed to handle slide value changed");
            }
        }

        private uint GetThumbTranslationX()
        {
            var stepsPanelX = _stepIndicators.X;
            // SliderValue is truncated to an int and used as an index into the tick list.
            var currentIndicator = _stepIndicators.StepIndicatorViews.ElementAt((int)SliderValue);
            if (currentIndicator == null)
            {
                return (uint)stepsPanelX;
            }

            // The thumb's centre is lined up with the tick's middle. For example, with the row at
            // X 87, the tick at X 40, a tick CenterX of 1.5 and a ThumbCenterX of 24: 87 + 40 +
            // 1.5 − 24 = 104.5, which the uint cast turns into 104.
            return (uint)(currentIndicator.X + currentIndicator.CenterX + stepsPanelX - _thumbView.ThumbCenterX);
        }

        protected override void OnInitialLayoutChange()
        {
            // Both subscriptions start after the base's first grid layout, and each handler
            // unsubscribes itself, so each one fires at most once.
            _stepIndicators.SizeChanged += OnStepIndicatorsLayoutChange;
            _thumbView.SizeChanged += OnThumbViewLayoutChange;
        }

        private void OnStepIndicatorsLayoutChange(object? sender, EventArgs e)
        {
            _stepIndicators.SizeChanged -= OnStepIndicatorsLayoutChange;
            _stepIndicatorsLayoutCompleted = true;
            TryCompleteInitialLayout();
        }

        private void OnThumbViewLayoutChange(object? sender, EventArgs e)
        {
            _thumbView.SizeChanged -= OnThumbViewLayoutChange;
            _thumbViewLayoutCompleted = true;
            TryCompleteInitialLayout();
        }

        private void TryCompleteInitialLayout()
        {
            // Waits for both views in either order; whichever reports second marks layout as
            // complete and places the thumb without animation.
            if (!_stepIndicatorsLayoutCompleted || !_thumbViewLayoutCompleted)
            {
                return;
            }

            _initialLayoutCompleted = true;
            _thumbView.TranslationX = GetThumbTranslationX();
        }

    }
}
