using CommunityToolkit.Maui.Extensions;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Styles;

namespace OneApp.Controls.Views.Common;

public abstract class OverlayBase : ContentView
{
    protected BoxView BackgroundView { get; } = new();

    protected OverlayBase()
    {
        BackgroundColor = RalvinexColors.Transparent;

        // create root grid
        RootGrid = new Grid();
        Content = RootGrid;

        // This virtual property is read during base construction, so an override must not rely on
        // the derived class's own fields or constructor.
        if (WithBackground)
        {
            BackgroundView.HorizontalOptions = LayoutOptions.Fill;
            BackgroundView.VerticalOptions = LayoutOptions.Fill;
            // 30% black, but opacity starts at 0, so the dimmer is invisible until something
            // raises it.
            BackgroundView.BackgroundColor = RalvinexColors.Black.MultiplyAlpha(.30f);
            BackgroundView.Opacity = 0;
            // Kept out of the accessibility tree so screen readers do not focus the dimming layer.
            AccessibilityHelper.SetIsInAccessibleTree(BackgroundView, false);
            RootGrid.Add(BackgroundView);

            // tap on background dismisses view with canceled state
            TapGestureRecognizer = new TapGestureRecognizer()
            {
                Command = new Command(() =>
                {
                    DismissContentAsync(true);
                }),
            };
            BackgroundView.GestureRecognizers.Add(TapGestureRecognizer);
        }
    }

    public Action? DismissAction { get; set; }

    protected TapGestureRecognizer? TapGestureRecognizer { get; set; }

    protected virtual uint AnimationDurationInMs => 300;

    protected Grid RootGrid { get; }

    protected virtual bool WithBackground => false;

    public abstract Task ShowContentAsync(View content, Rect? originBounds = null);

    /// <summary>
    /// Overrides should call base so the background tap is disconnected and DismissAction still
    /// runs. A dismissal the code asks for (no argument) is not a cancellation.
    /// </summary>
    public virtual Task DismissContentAsync(bool isCancelled = false)
    {
        // disconnect handler to prevent multiple invokes from multiple components
        if (TapGestureRecognizer != null)
        {
            // After the first dismissal, further background taps do nothing. DismissAction still
            // runs on every call, though.
            TapGestureRecognizer.Command = null;
        }

        DismissAction?.Invoke();
        return Task.CompletedTask;
    }
}
