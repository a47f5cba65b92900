/*
 * Drives a scroll-linked fade. HandleScroll turns a scroll position into an opacity and passes it
 * to the page's OnScrollFade, and ApplyToolbarFade applies an opacity to the toolbar icons, title
 * colour and status bar on the main thread.
 */
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using AndroidX.AppCompat.App;
using Android.Views;
using Microsoft.Maui.ApplicationModel;
using OneApp.Interfaces;
using OneApp.Pages;
using OneApp.Utilities.Threading;
using OneApp.Styles;

namespace OneApp.Helpers
{
    public static class ScrollFadeHelper
    {
        public static void HandleScroll(IScrollFadeBehavior page, double scrollY)
        {
            // Handle toolbar stuff
            var opacity = scrollY < page.FadeStartOffset
                ? 1.0
                : Math.Max(0, 1.0 - ((scrollY - page.FadeStartOffset) / (page.FadeCompleteOffset - page.FadeStartOffset)));
            // Opacity stays at 1 until FadeStartOffset, then falls linearly to 0 at
            // FadeCompleteOffset and is clamped there. With offsets 100 and 300, scrollY 200 gives
            // 0.5 and scrollY 400 gives 0 rather than -0.5.
            page.OnScrollFade(scrollY, opacity);
        }

        public static void ApplyToolbarFade(BasePage page, double opacity)
        {
            // The UI work is queued to the main thread, so this method returns before it runs.
            UiContext.FireAndForgetOnMainThread(() =>
            {
                // Update toolbar items
                foreach (var toolbarItem in page.ToolbarItems)
                {
                    if (toolbarItem.IconImageSource is FontImageSource fontSource)
                    {
                        var blackColor = RalvinexColors.Black;
                        // The icon source is replaced by a new one that copies glyph, family and
                        // size and uses black at the given alpha. Icons that are not font images
                        // keep their look.
                        toolbarItem.IconImageSource = new FontImageSource
                        {
                            Glyph = fontSource.Glyph,
                            FontFamily = fontSource.FontFamily,
                            Size = fontSource.Size,
                            Color = Microsoft.Maui.Graphics.Color.FromRgba(blackColor.Red, blackColor.Green, blackColor.Blue, opacity)
                        };
                    }
                }

                // Update toolbar title color
                App.NavigationPage!.SetTextColor(Microsoft.Maui.Graphics.Color.FromRgba(0, 0, 0, opacity));
                
                // The exact comparisons work because HandleScroll yields exactly 1.0 before the
                // fade and exactly 0 after clamping. Values in between leave the status bar as it
                // was.
                var shouldHideStatusBar = opacity == 0;
                var shouldShowStatusBar = opacity == 1.0;
                
                if (shouldHideStatusBar || shouldShowStatusBar)
                {
                    // iOS specific status bar visibility
                    page.On<iOS>()
                        .SetPrefersStatusBarHidden(shouldHideStatusBar ? StatusBarHiddenMode.True : StatusBarHiddenMode.False)
                        .SetPreferredStatusBarUpdateAnimation(UIStatusBarAnimation.Fade);

                    // Android specific status bar visibility
                    if (Microsoft.Maui.ApplicationModel.Platform.CurrentActivity is AppCompatActivity activity)
                    {
                        if (shouldHideStatusBar)
                        {
                            // When hiding, content may extend into the display cutout.
                            activity.Window.Attributes.LayoutInDisplayCutoutMode = LayoutInDisplayCutoutMode.ShortEdges;
                            activity.Window?.AddFlags(WindowManagerFlags.Fullscreen);
                        }
                        else
                        {
                            activity.Window.Attributes.LayoutInDisplayCutoutMode = LayoutInDisplayCutoutMode.Default;
                            activity.Window?.ClearFlags(WindowManagerFlags.Fullscreen);
                        }
                    }
                }
            }); 
        }
    }
}
