/*
 * Navigation page with a fixed bar text colour, a helper that reports the stack depth, and a push
 * that absorbs errors.
 */
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Core;
using OneApp.Controls.Helpers;
using OneApp.Pages;
using OneApp.Styles;
using System.Buffers.Text;
using System.Linq;

namespace OneApp.Pages
{
    public class RalvinexNavigationPage : NavigationPage
    {
       
        public RalvinexNavigationPage()
        {
        }

        public RalvinexNavigationPage(Page page) : base(page)
        {
            BarTextColor = RalvinexColors.RalvinexBlack;
        }

        /// <summary>
        /// Zero when only the root page is on the stack; a root with two pushed pages gives 2.
        /// </summary>
        public int GetCurrentNavigationLevel()
        {
            return Navigation.NavigationStack.Count() - 1;
        }

        public void SetTextColor(Color color)
        {
            BarTextColor = color;
        }

        /// <summary>
        /// Hides rather than overrides the base push, so it runs only when the caller's reference
        /// is typed as this class; any exception from the push is caught and the await completes
        /// normally.
        /// </summary>
        public new async Task PushAsync(Page page, bool animated = true)
        {
            try
            {
                await Navigation.PushAsync(page, animated);
                
            }
            catch (Exception ex)
            {
                // Base class throws exception when there is a navigation operation in progress
                // which is not needed in the most cases
            }
        }

    }
}
