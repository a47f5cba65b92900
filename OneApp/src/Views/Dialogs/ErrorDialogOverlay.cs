/*
 * Shows content in a wrapper that fills the overlay and starts transparent. The wrapper and the
 * background fade in together when shown, and both fade out before the base dismissal runs.
 */
using OneApp.Controls.Views.Common;
using OneApp.Core.Common;
using OneApp.Strings;
using PhoneNumbers;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace OneApp.Views.Dialogs;

public class ErrorDialogOverlay : OverlayBase
{
   
   private ContentView? _modalView;
   
    public override async Task ShowContentAsync(View content, Rect? origin = default)
    {
        _modalView = new ContentView
        {
            Content = content,
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill,
            Opacity = 0,
        };
        RootGrid.Add(_modalView);
        await AnimateAsync(true);
    }

    public bool IsDismiseed { get; set; }

    /// <summary>
    /// Fading before the base call keeps the content visible for the whole fade-out.
    /// </summary>
    public override async Task DismissContentAsync(bool isCancelled)
    {
        await AnimateAsync(false);
        await base.DismissContentAsync(isCancelled);
    }
   
    /// <summary>
    /// Returns a completed task when no content has been shown, because there is no wrapper to
    /// fade.
    /// </summary>
    private Task AnimateAsync(bool isEntering)
    {
        if (_modalView is not null)
        {
            if (isEntering)
            {
                return Task.WhenAll(
           BackgroundView.FadeTo(1, AnimationDurationInMs),
           _modalView.FadeTo(1, AnimationDurationInMs)
           );
            }
            else
            {
                return Task.WhenAll(
                BackgroundView.FadeTo(0, AnimationDurationInMs),
                _modalView.FadeTo(0, AnimationDurationInMs));
            }
        }

        return Task.CompletedTask;
    }
}
