/*
 * Reports raw Android touches on a view to the shared TouchBOEffect and tracks each pointer as it
 * moves between views. Every attached instance registers its native view in a static map, and a
 * second static map records which instance currently owns each pointer id. OnTouch turns each
 * MotionEvent into points in screen pixels. For moves and releases, CheckForBoundaryHop hit-tests
 * all registered views and, when the pointer now lies over a different one, fires Exited on the
 * old owner and Entered on the new one. FireEvent converts the screen point into dp, relative both
 * to the target view and to the screen, before it calls the effect's OnTouchAction.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Microsoft.Maui.Controls.Platform;
using Microsoft.Maui.Graphics;
using OneApp.Controls.Effects;
using OneApp.Helpers;
using Color = System.Drawing.Color;

namespace OneApp.Platforms.Android.Effects;

public class AndroidBOTouchEffect : PlatformEffect
{
    #region Private members


    /// <summary>
    /// Shared by all instances so that hit-testing can see every registered view; entries are added
    /// in OnAttached and removed in OnDetached.
    /// </summary>
    private static readonly Dictionary<global::Android.Views.View, AndroidBOTouchEffect> _viewDictionary = new Dictionary<global::Android.Views.View, AndroidBOTouchEffect>();
    /// <summary>
    /// Maps a pointer id to the instance that last took it; an entry is set on press or when the
    /// pointer hops to another view, and removed on release or cancel.
    /// </summary>
    private static readonly Dictionary<int, AndroidBOTouchEffect> _idToEffectDictionary = new Dictionary<int, AndroidBOTouchEffect>();
    /// <summary>
    /// Reused buffer for GetLocationOnScreen, with x at index 0 and y at index 1; every call
    /// overwrites it, so its values must be read right after the call.
    /// </summary>
    int[] _twoIntArray = new int[2];

    private global::Android.Views.View _view;
    private Microsoft.Maui.Controls.Element _formsElement;
    private TouchBOEffect _libTouchEffect;
    /// <summary>
    /// Set in OnAttached from the view's density; while it is null FireEvent sends nothing, so an
    /// instance that returned early from OnAttached never fires.
    /// </summary>
    private Func<double, double> _fromPixels;

    #endregion

    #region Public members

    /// <summary>
    /// Falls back to a new TouchBOEffect when none was found on the element.
    /// </summary>
    public TouchBOEffect TouchEffect => _libTouchEffect ?? new TouchBOEffect();

    public Microsoft.Maui.Controls.Element FormsElement => _formsElement;

    public new global::Android.Views.View View => _view;

    #endregion


    #region Protected Property Changes

    protected override void OnElementPropertyChanged(System.ComponentModel.PropertyChangedEventArgs args)
    {
        base.OnElementPropertyChanged(args);
    }

    /// <summary>
    /// Registers the native view for hit-testing and listens to its touches; pixels are turned into
    /// dp with the view's display density.
    /// </summary>
    protected override void OnAttached()
    {
        // Control is used when the native control exists; otherwise the container is used.
        _view = (global::Android.Views.View)(Control ?? Container);
        _formsElement = Element;
        _libTouchEffect = Element.Effects.OfType<TouchBOEffect>().FirstOrDefault();
        // Without a view or a TouchBOEffect on the element, nothing is registered or subscribed.
        if (_view == null || _libTouchEffect == null)
        {
            return;
        }

        // Example: with a density of 2.75, 275 pixels become 100 dp; a missing density falls back
        // to 1, which leaves pixels unchanged.
        var density = _view.Resources?.DisplayMetrics?.Density ?? 1;
        _fromPixels = pixels => pixels / density;
        _viewDictionary[_view] = this;
        _view.Touch += OnTouch;
    }

    protected override void OnDetached()
    {
        // Unsubscribing happens only for registered views, which matches OnAttached, since it
        // subscribes only after registering.
        if (_view != null && _viewDictionary.ContainsKey(_view))
        {
            _viewDictionary.Remove(_view);
            _view.Touch -= OnTouch;
        }
    }

    #endregion


    #region Protected methods

    private void OnTouch(object sender, global::Android.Views.View.TouchEventArgs args)
    {
        var motionEvent = args.Event;

        if (motionEvent == null) return;

        var pointerIndex = motionEvent.ActionIndex;

        if (_libTouchEffect == null) return;

        if (!(sender is global::Android.Views.View senderView)) return;

        var id = motionEvent.GetPointerId(pointerIndex);

        // The sender's screen position is added to the local coordinates, so all later comparisons
        // use screen pixels; for example, a view at (100, 400) touched at (20, 30) gives (120,
        // 430).
        senderView.GetLocationOnScreen(_twoIntArray);
        var pointerLocation = new Microsoft.Maui.Graphics.Point(_twoIntArray[0] + motionEvent.GetX(pointerIndex),
                                                 _twoIntArray[1] + motionEvent.GetY(pointerIndex));

        switch (motionEvent.ActionMasked)
        {
            case MotionEventActions.Down:
            case MotionEventActions.PointerDown:
                // The owner is recorded after Pressed fires, so each new pointer starts out owned
                // by the view it went down on.
                FireEvent(this, id, TouchBOActionType.Pressed, pointerLocation, true);
                _idToEffectDictionary[id] = this;
                break;

            case MotionEventActions.Move:

                // A move event carries every active pointer, and each is reported at its own
                // location.
                for (pointerIndex = 0; pointerIndex < motionEvent.PointerCount; pointerIndex++)
                {
                    id = motionEvent.GetPointerId(pointerIndex);

                    senderView.GetLocationOnScreen(_twoIntArray);
                    pointerLocation = new Microsoft.Maui.Graphics.Point(_twoIntArray[0] + motionEvent.GetX(pointerIndex),
                                                 _twoIntArray[1] + motionEvent.GetY(pointerIndex));

                    // The hop check runs before Moved, so any Exited and Entered pair comes before
                    // the move; Moved itself always fires on this instance, the one receiving the
                    // events.
                    CheckForBoundaryHop(id, pointerLocation);

                    FireEvent(this, id, TouchBOActionType.Moved, pointerLocation, true);
                }

                break;

            case MotionEventActions.Up:
            case MotionEventActions.PointerUp:

                // For Up and PointerUp, the id and location come from the action index computed
                // above, so only the lifted pointer is checked and removed.
                CheckForBoundaryHop(id, pointerLocation);

                _idToEffectDictionary.Remove(id);

                FireEvent(this, id, TouchBOActionType.Released, pointerLocation, false);
                break;

            // Cancel skips the boundary check and only clears ownership before Cancelled fires.
            case MotionEventActions.Cancel:

                _idToEffectDictionary.Remove(id);

                FireEvent(this, id, TouchBOActionType.Cancelled, pointerLocation, false);
                break;
        }
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Two view can be adjacent to each other, and in this case, it requires special attention to 
    /// trigger the appropriate event when the user moves between the two view.
    /// </summary>
    private void CheckForBoundaryHop(int id, Microsoft.Maui.Graphics.Point pointerLocation)
    {
        // Holds the last registered view that contains the point; when the loop ends without
        // meeting this instance's own view, that last match becomes the candidate owner.
        AndroidBOTouchEffect viewHit = null;
        foreach (var view in _viewDictionary.Keys)
        {
            try
            {
                view.GetLocationOnScreen(_twoIntArray);
            }
            catch
            {
                // View disappeared while iterating.
                continue;
            }

            // The rectangle is built from the screen position and the pixel size, and the point is
            // truncated to whole pixels before the test.
            var rect = new System.Drawing.Rectangle(_twoIntArray[0], _twoIntArray[1], view.Width, view.Height);

            if (rect.Contains(new System.Drawing.Point((int)pointerLocation.X, (int)pointerLocation.Y)))
            {
                viewHit = _viewDictionary[view];

                // A pointer that is still over this instance's own view is not a hop, so nothing
                // fires.
                if (viewHit == this)
                    return;
            }
        }

        // If no registered view contains the point, ownership stays as it is and nothing fires.
        if (viewHit != null)
        {
            AndroidBOTouchEffect viewLastHit = viewHit;

            if (_idToEffectDictionary.Count >= id - 1 && viewLastHit != _idToEffectDictionary[id])
            {
                if (_idToEffectDictionary[id] != null)
                {
                    FireEvent(_idToEffectDictionary[id], id, TouchBOActionType.Exited, pointerLocation, true);
                }

                FireEvent(viewLastHit, id, TouchBOActionType.Entered, pointerLocation, true);

                // Ownership moves to the view that was hit, so the next hop is judged against it.
                _idToEffectDictionary[id] = viewLastHit;
            }
        }
    }

    /// <summary>
    /// Fires off the effect, which will call the command attached in the view's effect
    /// </summary>
    private void FireEvent(AndroidBOTouchEffect touchEffect,
                           int id,
                           TouchBOActionType actionType,
                           Microsoft.Maui.Graphics.Point pointerLocation,
                           bool isInContact)
    {
        // The handler is taken from the target instance, so Exited and Entered reach the effect of
        // the view they concern.
        var toFireAction = touchEffect.TouchEffect.OnTouchAction;

        if (_fromPixels != null)
        {
            // Local coordinates are measured against the target view, not the view that received
            // the event; for example, screen point (300, 500) over a target at (250, 450), with a
            // density of 2, gives (25, 25) dp.
            touchEffect.View?.GetLocationOnScreen(_twoIntArray);
            var viewLocalX = pointerLocation.X - _twoIntArray[0];
            var viewLocalY = pointerLocation.Y - _twoIntArray[1];

            // view location in dp
            var viewPointerLocation = new Microsoft.Maui.Graphics.Point(x: _fromPixels(viewLocalX), y: _fromPixels(viewLocalY));
            var screenPointerLocation = MainDisplayHelper.ConvertPointPixelsToDp(new Microsoft.Maui.Graphics.Point(pointerLocation.X, pointerLocation.Y));

            // FormsElement is preferred as the sender, with the effect's Element as the fallback.
            toFireAction(touchEffect.FormsElement ?? touchEffect.Element, new TouchBOEventArgs(id, actionType, viewPointerLocation, screenPointerLocation, isInContact));
        }
    }

    #endregion
}
