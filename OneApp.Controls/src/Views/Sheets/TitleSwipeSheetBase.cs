/*
 * Gives swipe sheets an H2 title with 16 margins all round and a swipe bar that takes drags.
 */
using OneApp.Controls.Views.Labels;

namespace OneApp.Controls.Views.Sheets
{
    public abstract class TitleSwipeSheetBase : SwipeSheetBase
    {
        public TitleSwipeSheetBase()
        {
            TitleLabel = new H2Label
            {
                Margin = new Thickness(16, 16, 16, 16)
            };

            SetupSwipeBar(true);
        }
    }
}
