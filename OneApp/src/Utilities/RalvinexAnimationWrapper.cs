/*
 * Wraps one view as its content and plays an entrance animation on it. The constructor puts the
 * view into the chosen start state (hidden, shrunk or shifted), and the view's first SizeChanged
 * starts the animation and detaches the handler. Each play re-applies the start state, waits a
 * fixed delay, then runs the selected opacity, scale and translation animations together, and
 * completes when all of them finish. With type None, no start state and no animation are applied.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Platform;

namespace OneApp.Utilities
{
    public class RalvinexAnimationWrapper : ContentView
    {
        /// <summary>
        /// Every animation within a variant uses this duration, so they start and end together.
        /// </summary>
        const int AnimationDurationInMs = 500;
        /// <summary>
        /// Added before each enter animation, so a full play takes about 900 ms.
        /// </summary>
        const int DelayBeforeInitiationInMs = 400;

        readonly View _viewToAnimate;

        public RalvinexAnimationWrapper(View viewToAnimate, RalvinexAnimationWrapperTypesEnum enteringAnimationType = RalvinexAnimationWrapperTypesEnum.None, RalvinexAnimationWrapperTypesEnum existingAnimationType = RalvinexAnimationWrapperTypesEnum.None)
        {
            _viewToAnimate = viewToAnimate;
            Content = _viewToAnimate;

            // These must be assigned before PrepareAnimation, which switches on
            // EnteringAnimationType.
            EnteringAnimationType = enteringAnimationType;
            ExitingAnimationType = existingAnimationType;

            PrepareAnimation();

            // Waiting for layout gives the view a real Height, which SlideAndFade reads to compute
            // its start offset.
            _viewToAnimate.SizeChanged += OnSizeChanged;
        }

        public RalvinexAnimationWrapperTypesEnum EnteringAnimationType { get; set; }

        public RalvinexAnimationWrapperTypesEnum ExitingAnimationType { get; set; }

        /// <summary>
        /// Resets the start state first, so the animation runs from hidden again even after an
        /// earlier play.
        /// </summary>
        public async Task ReplayEnterAnimationAsync()
        {
            PrepareAnimation();
            await PerformEnterAnimationAsync();
        }

        async void OnSizeChanged(object? sender, EventArgs e)
        {
            // Unsubscribing before the await stops later size changes from restarting the
            // animation; only the first one triggers it.
            _viewToAnimate.SizeChanged -= OnSizeChanged;
            await ReplayEnterAnimationAsync();
        }

        async Task PerformEnterAnimationAsync()
        {
            await Task.Delay(DelayBeforeInitiationInMs);

            switch (EnteringAnimationType)
            {
                case RalvinexAnimationWrapperTypesEnum.ScaleAndFade:
                    await AnimateEntering_ScaleAndFadeAsync();
                    break;

                case RalvinexAnimationWrapperTypesEnum.SlideAndFade:
                    await AnimateEntering_SlideAndFadeAsync();
                    break;

                case RalvinexAnimationWrapperTypesEnum.ScaleTranslateAndFade:
                    await AnimateEntering_ScaleTranslateAndFade();
                    break;
            }
        }

        /// <summary>
        /// These values are the animations' start points; the AnimateEntering methods bring opacity
        /// and scale back to 1.
        /// </summary>
        void PrepareAnimation()
        {
            switch (EnteringAnimationType)
            {

                case RalvinexAnimationWrapperTypesEnum.ScaleAndFade:
                    _viewToAnimate.Opacity = 0;
                    _viewToAnimate.Scale = .4;
                    break;

                // SlideAndFade sets its offset later, at animation time, because the view's Height
                // may still be unknown here.
                case RalvinexAnimationWrapperTypesEnum.SlideAndFade:
                    _viewToAnimate.Opacity = 0;
                    break;

                case RalvinexAnimationWrapperTypesEnum.ScaleTranslateAndFade:
                    _viewToAnimate.Opacity = 0;
                    _viewToAnimate.Scale = .4;
                    _viewToAnimate.TranslationY = 50;
                    break;
            };
        }

        async Task AnimateEntering_ScaleAndFadeAsync()
        {
            var animation1 = _viewToAnimate.ScaleTo(1, AnimationDurationInMs, Easing.CubicInOut);
            var animation2 = _viewToAnimate.FadeTo(1, AnimationDurationInMs, Easing.CubicInOut);

            await Task.WhenAll([animation1, animation2]);
        }

        async Task AnimateEntering_SlideAndFadeAsync()
        {
            // The view starts half its height below its position; for example, a view 200 units
            // tall begins 100 units down.
            _viewToAnimate.TranslationY = _viewToAnimate.Height * 0.5;

            var animation1 = _viewToAnimate.TranslateTo(1, 1, AnimationDurationInMs, Easing.CubicInOut);
            var animation2 = _viewToAnimate.FadeTo(1, AnimationDurationInMs, Easing.CubicInOut);

            await Task.WhenAll([animation1, animation2]);
        }

        async Task AnimateEntering_ScaleTranslateAndFade()
        {
            // Animates back from the 50-unit offset and 0.4 scale set in PrepareAnimation.
            var animation1 = _viewToAnimate.TranslateTo(0, 0, AnimationDurationInMs, Easing.SinOut);
            var animation2 = _viewToAnimate.FadeTo(1, AnimationDurationInMs, Easing.CubicInOut);
            var animation3 = _viewToAnimate.ScaleTo(1, AnimationDurationInMs, Easing.SinOut);

            await Task.WhenAll([animation1, animation2, animation3]);
        }
    }
}
