/*
 * Extends the MAUI Android scroll view so that the shared GestureAwareScrollView element controls
 * touch handling. Scrolling can be switched off, another view can claim a touch when it is first
 * pressed, and each press and release is reported to the element as a scroll start and end. The
 * intercept path and the touch path run the same checks in the same order, so a touch that either
 * path refuses never reaches the base scroll logic. Only the touch path feeds the gesture
 * detector, whose listener holds the element's left and right swipe commands.
 */
using Android.Content;
using Android.Graphics;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Widget;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Platform;
using OneApp.Core.Extensions;
using OneApp.Helpers;
using OneApp.Platforms.Android.Listeners;
using View = Android.Views.View;

namespace OneApp.Platforms.Android.CustomViews
{
    public class AndroidBOScrollView : MauiScrollView
    {
        private readonly RalvinexSimpleGestureListener _listener;
        private readonly GestureDetector _detector;
        /// <summary>
        /// The cross-platform element that supplies the scroll switch, the swipe commands, the
        /// scroll callbacks and the other-view check; it is set only in the constructor.
        /// </summary>
        private Views.Custom.GestureAwareScrollView _element;


        public AndroidBOScrollView(Context context, IAttributeSet attrs, int defStyleAttr, Views.Custom.GestureAwareScrollView element)
            : base(context, attrs, defStyleAttr)
        {
            _element = element;
            _listener = new RalvinexSimpleGestureListener();
            _detector = new GestureDetector(context, _listener);
            // The listener receives the element's swipe commands as they are at construction time.
            _listener.SwipeRightCommand = element.SwipedRightCommand;
            _listener.SwipeLeftCommand = element.SwipedLeftCommand;
        }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            if (ev == null)
                return base.OnTouchEvent(ev);

            // Returning false while scrolling is off leaves the touch with the children and keeps
            // the base from starting a drag.
            if (!_element.IsScrollEnabled)
                return false;

            // This check runs before the scroll callbacks, so a touch that another view has taken
            // does not report a scroll start.
            if (IsTouchInterceptedByOtherView(ev))
                return false;

            if (ev.Action == MotionEventActions.Up)
            {
                _element.OnScrollEnded();
            }
            else if (ev.Action == MotionEventActions.Down)
            {
                _element.OnScrollStarted();
            }

            return base.OnInterceptTouchEvent(ev);
        }

        public override bool OnTouchEvent(MotionEvent ev)
        {
            if (ev == null)
                return base.OnTouchEvent(ev);

            if (!_element.IsScrollEnabled)
                return false;

            if (IsTouchInterceptedByOtherView(ev))
                return false;

            // The detector sees every event that passes the checks, Move included, so it can
            // recognise gestures across the whole touch sequence.
            _detector.OnTouchEvent(ev);

            if (ev.Action == MotionEventActions.Up)
            {
                _element.OnScrollEnded();
            }
            else if (ev.Action == MotionEventActions.Down)
            {
                _element.OnScrollStarted();
            }

            return base.OnTouchEvent(ev);
        }

        private bool IsTouchInterceptedByOtherView(MotionEvent? ev)
        {
            // Only a press is offered to the other views; every later event of the gesture returns
            // false here, so once a press is allowed the rest of that gesture is not checked
            // again.
            if (ev?.Action == MotionEventActions.Down)
            {
                var id = ev.GetPointerId(ev.ActionIndex);

                // Both the view-local point and the raw screen point are converted from pixels to
                // dp, the units the touch effect arguments carry.
                Microsoft.Maui.Graphics.Point point = MainDisplayHelper.ConvertPointPixelsToDp(new Microsoft.Maui.Graphics.Point(ev.GetX(), ev.GetY()));
                Microsoft.Maui.Graphics.Point screenPointerLocation = MainDisplayHelper.ConvertPointPixelsToDp(new Microsoft.Maui.Graphics.Point(ev.GetRawX(ev.ActionIndex), ev.GetRawY(ev.ActionIndex)));

                var touchEventArgs = new OneApp.Controls.Effects.TouchBOEventArgs(id,OneApp.Controls.Effects.TouchBOActionType.Pressed, point,screenPointerLocation, true);

                // A missing callback, or any result other than true, counts as not intercepted.
                return _element.AndroidOnlyDidOtherViewInterceptTouchAsDp?.Invoke(touchEventArgs) == true;
            }

            return false;
        }
    }
}
