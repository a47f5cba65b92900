/*
 * Hosts one sheet over a faded background and animates it in and out. It either slides the sheet
 * up from below the screen or grows it out of a given origin rectangle and later shrinks it back
 * into that rectangle. ShowContentAsync adds the sheet and caps its height, runs the entry
 * animation and may add an accessibility close target, then calls the sheet's Opened hook.
 * DismissContentAsync plays the matching exit, calls Closed and hands off to the base overlay. The
 * origin stored on show decides which exit animation runs.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.Extensions;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.Platforms.Android;
using OneApp.Controls.Views.Common;
using OneApp.Utilities;
using OneApp.Utilities.Extensions;
using OneApp.Strings;

namespace OneApp.Controls.Views.Sheets
{
    public class SheetOverlay : OverlayBase
    {
        /// <summary>
        /// Offscreen Y offset used as the hidden position for a sheet that slides in from the
        /// bottom or out to it.
        /// </summary>
        private const int TranslateOutBottom = 1000;

        private SheetBase? _bottomSheet;
        private BoxView? _accessibilityCloseSheetView;

        /// <summary>
        /// Set only when the sheet was shown from an origin. Its presence selects the shrink exit,
        /// and it is cleared after that exit.
        /// </summary>
        private Rect? _originCenterPoint;

        protected override bool WithBackground => true;

        public override async Task ShowContentAsync(View content, Rect? originBounds = null)
        {
            if (content is SheetBase sheet)
            {
                _bottomSheet = sheet;
                RootGrid.Add(sheet);
                SetMaxMargin(sheet);

                _bottomSheet.ApplySafeAreaInsetsIfAny(new Thickness(0, 0, 0, AndroidWindowProperties.BottomBarHeightDP));

                if (originBounds.HasValue)
                {
                    var rect = originBounds.Value;
                    _originCenterPoint = rect;
                    await AnimateFromOriginAsync(rect);
                }
                else
                {
                    // The sheet starts 1000 units below its resting place, so AnimateAsync can
                    // slide it up to zero.
                    _bottomSheet.TranslationY = TranslateOutBottom;
                    await AnimateAsync(true);
                }

                // For screen reader or keyboard users, a transparent button covers the area above
                // the sheet, since its height is the sheet's Y. Activating it dismisses the sheet
                // as cancelled.
                if (AccessibilityHelper.IsVoiceOverOrKeyboardActive())
                {
                    _accessibilityCloseSheetView = new BoxView
                    {
                        VerticalOptions = LayoutOptions.Start,
                        BackgroundColor = Colors.Transparent,
                        HeightRequest = _bottomSheet!.Y
                    };
                    AccessibilityHelper.SetDescription(_accessibilityCloseSheetView,
                        FeatureResources.VoiceOverClosesheet);
                    _accessibilityCloseSheetView.GestureRecognizers.Add(new TapGestureRecognizer
                    {
                        Command = new RelayCommand(() => { DismissContentAsync(isCancelled: true); })
                    });
                    AccessibilityHelper.SetAccessibilityRole(_accessibilityCloseSheetView,
                        AccessibilityViewType.Button);
                    AccessibilityHelper.SetAndroidAction(_accessibilityCloseSheetView,
                        () => { DismissContentAsync(isCancelled: true); });
                    RootGrid.Add(_accessibilityCloseSheetView);
                    sheet.SetAccessibilityFocus();
                    // The sheet's Y can change with its size, so the close target's height is kept
                    // in step. The handler is removed on dismissal.
                    _bottomSheet.SizeChanged += BottomSheetOnSizeChanged;
                }

                // Yielding returns control to the caller once before the sheet's Opened hook runs
                // after the entry animation.
                await Task.Yield();
                _bottomSheet!.Opened();
            }
            else
            {
                throw new ArgumentException("View must be of type SheetBase", nameof(content));
            }
        }

        public override async Task DismissContentAsync(bool isCancelled = false)
        {
            // A sheet shown from an origin shrinks back into the same rectangle, and the rectangle
            // is then forgotten, so a later show without an origin slides instead.
            if (_originCenterPoint is Rect rect)
            {
                await AnimateFromOriginAsync(rect, isEntering: false);
                _originCenterPoint = null;
            }
            else
            {
                await AnimateAsync(false);
            }

            // The size handler is removed even if it was never attached, which has no effect. The
            // sheet is told whether the dismissal was a cancellation before the base overlay
            // finishes.
            if (_bottomSheet != null)
            {
                _bottomSheet.SizeChanged -= BottomSheetOnSizeChanged;
                _bottomSheet?.Closed(isCancelled);
            }

            await base.DismissContentAsync(isCancelled);
        }

        private void SetMaxMargin(SheetBase bottomSheet)
        {
            // Full-page sheets keep their margin. Others get a top margin of 20% of the screen
            // height, converted from pixels to device-independent units. Example: 2400 px at
            // density 3 gives 800, so the margin is 160.
            if (bottomSheet.AllowFullPage) return;
            var screenHeight = DeviceDisplay.MainDisplayInfo.Height;
            var pixelDensity = DeviceDisplay.MainDisplayInfo.Density;
            var screenHeightDIP = (screenHeight / pixelDensity) * 0.2;
            bottomSheet.Margin = new Thickness(0, screenHeightDIP, 0, 0);
        }

        private void BottomSheetOnSizeChanged(object sender, EventArgs e)
        {
            if (_accessibilityCloseSheetView != null && _bottomSheet != null)
            {
                _accessibilityCloseSheetView.HeightRequest = _bottomSheet.Y;
            }
        }

        /// <summary>
        /// Fades the background and slides the sheet in parallel over the base duration. iOS uses a
        /// cubic ease and other platforms move linearly. Entering fades to 1 and moves to 0;
        /// leaving fades to 0 and moves 1000 down. With no sheet, only the fade runs.
        /// </summary>
        private Task AnimateAsync(bool isEntering)
        {
            var easing = DeviceInfo.Platform == DevicePlatform.iOS ? Easing.CubicInOut : Easing.Linear;
            var opacity = isEntering ? 1.0 : 0.0;

            var backgroundAnimationTask = BackgroundView.FadeTo(opacity, AnimationDurationInMs);

            if (_bottomSheet != null)
            {
                var translateTo = isEntering ? 0 : TranslateOutBottom;
                var translateYAnimationTask = _bottomSheet.TranslateTo(0, translateTo, AnimationDurationInMs, easing);

                return Task.WhenAll(backgroundAnimationTask, translateYAnimationTask);
            }

            return backgroundAnimationTask;
        }

        /// <summary>
        /// Without a sheet this returns at once, and even the background is not animated.
        /// </summary>
        private async Task AnimateFromOriginAsync(Rect originCenterPoint, bool isEntering = true)
        {
            if (_bottomSheet is null)
            {
                return;
            }

            var easing = DeviceInfo.Platform == DevicePlatform.iOS ? Easing.CubicInOut : Easing.Linear;
            var duration = 250;

            // The sheet is measured first, so its centre is known before offsets are computed from
            // it.
            await _bottomSheet.EnsureMeasured();

            var (centerX, centerY, _) = _bottomSheet.GetCenterCoordinates();

            // This is the offset from the sheet's centre to the origin's centre, plus the sheet's
            // current translation. Example: origin X 100 and width 40 give a centre of 120; with a
            // sheet centre X of 200 and translation 0, the offset is -80.
            var translationX = originCenterPoint.X + (originCenterPoint.Width / 2) - centerX +
                                _bottomSheet.TranslationX;
            var translationY = originCenterPoint.Y + (originCenterPoint.Height / 2) - centerY +
                                _bottomSheet.TranslationY;

            // Entering jumps the sheet to the origin at 10% scale and fully transparent, then
            // fades, grows and moves it into place over 250 ms. Leaving runs the same four
            // animations in reverse, toward the origin.
            if (isEntering)
            {
                _bottomSheet.TranslationX = translationX;
                _bottomSheet.TranslationY = translationY;
                _bottomSheet.Scale = 0.1;
                _bottomSheet.Opacity = 0;

                await Task.WhenAll(
                    BackgroundView.FadeTo(1, (uint)duration),
                    _bottomSheet.FadeTo(1, (uint)duration),
                    _bottomSheet.ScaleTo(1, (uint)duration, easing),
                    _bottomSheet.TranslateTo(0, 0, (uint)duration, easing)
                );
            }
            else
            {
                await Task.WhenAll(
                    BackgroundView.FadeTo(0, (uint)duration),
                    _bottomSheet.FadeTo(0, (uint)duration),
                    _bottomSheet.ScaleTo(0.1, (uint)duration, easing),
                    _bottomSheet.TranslateTo(translationX, translationY, (uint)duration, easing)
                );
            }
        }
    }
}
