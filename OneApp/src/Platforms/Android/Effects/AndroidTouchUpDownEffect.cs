/*
 * Forwards presses and releases on a native view to the TouchUpDownEffect found on the element,
 * passing raw screen coordinates in pixels. Other actions such as Move and Cancel are ignored, and
 * nothing is sent when the element has no such effect.
 */
using Android.Views;
using Microsoft.Maui.Controls.Platform;
using OneApp.Controls.Effects;

namespace OneApp.Platforms.Android.Effects;

public class AndroidTouchUpDownEffect : PlatformEffect
{
    #region Private members

    private global::Android.Views.View _view;
    private TouchUpDownEffect _effect;

    #endregion

    #region Public members

    public void OnTouch(object sender, global::Android.Views.View.TouchEventArgs args)
    {
        // ActionMasked strips the pointer index; only the first pointer's Down and the last
        // pointer's Up match here, so PointerDown and PointerUp are ignored.
        switch (args.Event?.ActionMasked)
        {
            case MotionEventActions.Down:

                // RawX and RawY are screen pixels, not dp and not view-local values.
                FireEvent(TouchUpDownActionType.Down, args.Event.RawX, args.Event.RawY);
                break;

            case MotionEventActions.Up:

                FireEvent(TouchUpDownActionType.Up, args.Event.RawX, args.Event.RawY);
                break;
        }
    }

    #endregion

    #region Protected methods

    protected override void OnAttached()
    {
        _view = (global::Android.Views.View)(Control == null ? Container : Control);
        // The subscription is made before the effect is looked up; the null check in FireEvent
        // covers the case where no effect is found.
        _view.Touch += OnTouch;
        _effect = (TouchUpDownEffect)Element.Effects.FirstOrDefault(effect => effect is TouchUpDownEffect);
    }

    protected override void OnDetached()
    {
        if (_view != null)
        {
            _view.Touch -= OnTouch;
        }
    }

    #endregion
    #region Private methods

    private void FireEvent(TouchUpDownActionType type, double x, double y)
    {
        _effect?.OnTouchAction(_effect.Element, new TouchUpDownEventArgs(type, x, y));
    }

    #endregion
}
