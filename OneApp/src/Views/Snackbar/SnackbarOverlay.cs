using OneApp.Controls.Views.Snackbars;
using OneApp.Styles;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using System;
using System.Threading.Tasks;

namespace OneApp.Views.Snackbar;

/// <summary>
/// A transparent overlay without input blocking that contains the snackbar content.
/// Hitboxes for context menus will still be blocked.
/// </summary>
public class SnackbarOverlay : Grid
{
    private readonly SnackbarBaseView _content;
    private double _startY;
    private double _currentY;
    private double _translationY;
    private PanGestureRecognizer _panGesture = new PanGestureRecognizer();

    public SnackbarOverlay(SnackbarBaseView content)
    {
        _content = content;
        BackgroundColor = RalvinexColors.Transparent;
        Add(content);
        // The overlay lets touches pass through, but with cascading off the snackbar itself still
        // receives them, so its pan gesture works.
        InputTransparent = true;
        CascadeInputTransparent = false;
        // Starts invisible; ShowContentAsync fades it in.
        content.Opacity = 0;
        content.VerticalOptions = LayoutOptions.Start;
    }

    public SnackbarBaseView Content => _content;

    /// <summary>
    /// Can be used by the snackbar header view to decide what should happen if the user taps the close icon.
    /// </summary>
    public Action SnackbarDismissAction { get; set; }

    public async Task DismissContentAsync()
    {
        // Without a handler the view is not attached, so there is nothing to animate.
        if (_content?.Handler is null)
        {
            return;
        }

        // The pan is detached first, so a swipe during the exit animation cannot trigger a second
        // dismiss.
        _panGesture.PanUpdated -= OnPanChanged;
        _content.GestureRecognizers.Remove(_panGesture);
        try
        {
            await (Task.WhenAll
            (
                _content.FadeTo(0, 750, Easing.CubicInOut),
                _content.TranslateTo(0, -_content.Height * 2, 750, Easing.CubicInOut)
            ));
        }
        catch (ObjectDisposedException)
        {
            // Ignore the exception being thrown if the snackbar is removed from the visual tree while animating it.
        }
    }

    public async Task ShowContentAsync()
    {
        // Each show adds the handler and each dismiss removes it, so the two must alternate or
        // OnPanChanged runs twice per event.
        _panGesture.PanUpdated += OnPanChanged;
        _content.GestureRecognizers.Add(_panGesture);
        // Start two heights above the resting place, so the snackbar slides down while it fades
        // in.
        _content.TranslationY = -_content.Height * 2;
        await (Task.WhenAll
        (
            _content.FadeTo(1, 750, Easing.CubicInOut),
            _content.TranslateTo(x: 0, y: 0, 750, Easing.CubicInOut)
        ));
    }

    /// <summary>
    /// async void because it is an event handler.
    /// </summary>
    private async void OnPanChanged(object sender, PanUpdatedEventArgs e)
    {
        switch (e.StatusType)
        {
            case GestureStatus.Started:
                _startY = e.TotalY;
                break;
            case GestureStatus.Running:
                _currentY = e.TotalY;
                _translationY = _currentY - _startY;
                // Dragging down is capped at 40 units; dragging up is not capped.
                if (_translationY > 40)
                {
                    _translationY = 40;
                }

                _content.TranslationY = _translationY;
                break;
            case GestureStatus.Completed:
                // Uses the last Running position. A release more than a quarter of the height
                // above the start dismisses the snackbar, e.g. 30 units for a snackbar 120 high.
                // Anything less springs back.
                if (_currentY - _startY < -_content.Height / 4)
                {
                    SnackbarDismissAction?.Invoke();
                }
                else
                {
                    await _content.TranslateTo(0, 0, 250, Easing.SpringOut);
                }
                break;
        }
    }
}
