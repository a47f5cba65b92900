/*
 * Lets the shared ViewScreenBoundsEffect ask the native view for its bounds on screen: attaching
 * installs a callback on that effect, and detaching clears it. The callback combines the view's
 * screen position, converted from pixels to dp, with the element's own width and height.
 */
using System.Linq;
using Android.Views;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Platform;
using Microsoft.Maui.Graphics;
using OneApp.Controls.Effects;
using OneApp.Helpers;

namespace OneApp.Platforms.Android.Effects
{
    public class AndroidViewScreenBoundsEffect : PlatformEffect
    {
        private global::Android.Views.View _view;

        protected override void OnAttached()
        {
            _view = (global::Android.Views.View)(Control ?? Container);
            var effect = Element.Effects.OfType<ViewScreenBoundsEffect>().FirstOrDefault();
            if (effect != null)
            {
                // The delegate is bound to this instance, so the shared effect reads this
                // particular view's position.
                effect.GetScreenBoundsOnNativeCallbackAsDp = GetViewScreenBoundsAsDp;
            }
        }

        protected override void OnDetached()
        {
            var effect = Element.Effects.OfType<ViewScreenBoundsEffect>().FirstOrDefault();
            if (effect != null)
            {
                // Clearing the callback keeps the shared effect from calling into a detached view.
                effect.GetScreenBoundsOnNativeCallbackAsDp = null;
            }
        }

        private Rect? GetViewScreenBoundsAsDp()
        {
            // Returns null when there is no native view or the element is not a VisualElement,
            // because the size comes from the VisualElement.
            if (_view == null || Element is not VisualElement visualElement)
            {
                return null;
            }

            var viewLocationInPixels = new int[2];
            _view.GetLocationOnScreen(viewLocationInPixels);
            var screenLocationInDp = MainDisplayHelper.ConvertPointPixelsToDp(new Point(viewLocationInPixels[0],viewLocationInPixels[1]));
            // The position comes from the native view and the size from the MAUI element.
            return new Rect(screenLocationInDp.X,screenLocationInDp.Y,visualElement.Width,visualElement.Height);
        }
    }
}
