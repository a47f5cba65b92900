using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;
using OneApp.Platforms.Android.CustomViews;
using OneApp.Views.Custom;

namespace OneApp.Platforms.Android.Handlers
{
    /// <summary>
    /// Shows a <see cref="GestureAwareScrollView"/> as an <see cref="AndroidBOScrollView"/>, which
    /// reports the scroll start and end and the swipes to it.
    /// </summary>
    public class AndroidGestureAwareScrollViewHandler : ScrollViewHandler
    {
        protected override MauiScrollView CreatePlatformView() =>
            new AndroidBOScrollView(MauiContext.Context, null, 0, (GestureAwareScrollView)VirtualView);
    }
}
