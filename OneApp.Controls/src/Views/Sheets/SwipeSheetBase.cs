/*
 * Adds drag-to-dismiss to sheets. A pan gesture, attached to a swipe bar at the top of the content
 * grid, moves the sheet down while it is dragged. On release the sheet is either dismissed or
 * springs back. The handler is attached in the constructor and detached in Closed.
 */
using OneApp.Styles;

namespace OneApp.Controls.Views.Sheets
{
    public abstract class SwipeSheetBase : SheetBase
    {
        /// <summary>
        /// The same recognizer is also exposed to subclasses through PanGesture.
        /// </summary>
        private PanGestureRecognizer _panGesture = new();
        private double startY = 0;
        private double currentY = 0;
        private double translationY = 0;
        private double lastTarget = 0;

        public SwipeSheetBase()
        {
            _panGesture.PanUpdated += OnPanChanged;
        }

        protected PanGestureRecognizer PanGesture => _panGesture;

        public override void Closed(bool isCancelled)
        {
            _panGesture.PanUpdated -= OnPanChanged;
        }

        /// <summary>
        /// Draws a 56 by 5 grey handle with 16 of padding above and below. When addGesture is
        /// false, the handle is only visual.
        /// </summary>
        public void SetupSwipeBar(bool addGesture = true)
        {
            var contentView = new ContentView
            {
                Content = new BoxView
                {
                    CornerRadius = 2,
                    HeightRequest = 5,
                    WidthRequest = 56,
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.Center,
                    BackgroundColor = RalvinexColors.SelectedGrey
                },
                Padding = new Thickness(0, 16, 0, 16)
            };

            if (addGesture)
            {
                contentView.GestureRecognizers.Add(PanGesture);
            }

            ContentGrid.AddWithSpan(contentView, 0, 0, 1, 2);
        }

        private async void OnPanChanged(object? sender, PanUpdatedEventArgs e)
        {
            switch (e.StatusType)
            {
                case GestureStatus.Started:
                    startY = e.TotalY;
                    lastTarget = 0;
                    break;

                case GestureStatus.Running:
                    currentY = e.TotalY;
                    // This is the drag distance since the gesture began, clamped at zero so the
                    // sheet cannot be pulled above its resting position.
                    translationY = currentY - startY;

                    if (translationY < 0)
                    {
                        translationY = 0;
                    }

                    if (DeviceInfo.Platform == DevicePlatform.Android)
                    {
                        // On Android the sheet moves 30% of the remaining gap on each update,
                        // which smooths the motion. Example: a steady 100 drag gives 30, then 51,
                        // then 65.7.
                        var target = lastTarget + ((translationY - lastTarget) * 0.3);
                        TranslationY = target;
                        lastTarget = target;
                    }
                    else
                    {
                        TranslationY = translationY;
                    }

                    break;

                case GestureStatus.Completed:
                    // The release threshold uses the raw drag, not the smoothed position. It is a
                    // quarter of the sheet's height on Android and a third elsewhere. Example: a
                    // 600-high sheet needs 150 or 200.
                    if (currentY - startY >= Height / (DeviceInfo.Platform == DevicePlatform.Android ? 4 : 3))
                    {
                        await RequestDismissFromSheetAsync();
                    }
                    else
                    {
                        await this.TranslateTo(0, 0, 250, Easing.SpringOut);
                    }

                    break;
            }
        }
    }
}
