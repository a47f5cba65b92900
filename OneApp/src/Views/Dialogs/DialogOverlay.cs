/*
 * An overlay that wraps the given content in a centred, initially transparent ContentView on
 * RootGrid. Showing fades that wrapper and the background in together. Dismissing fades both out
 * before the base dismissal runs.
 */
using OneApp.Controls.Views.Common;
using OneApp.Core.Common;
using OneApp.Strings;
using PhoneNumbers;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace OneApp.Views.Dialogs;

public class DialogOverlay : OverlayBase
{
    private ContentView? _modalView;
    public bool IsDismiseed { get; set; }

    protected override bool WithBackground => true;

    public override async Task DismissContentAsync(bool isCancelled)
    {
        await AnimateAsync(false);
        await base.DismissContentAsync(isCancelled);
    }

    public override async  Task ShowContentAsync(View content, Rect? origin = default)
    {
       
        // Each call replaces _modalView, so only the newest wrapper is animated.
        _modalView = new ContentView
        {
            Content = content,
            HorizontalOptions = Microsoft.Maui.Controls.LayoutOptions.Center,
            VerticalOptions = Microsoft.Maui.Controls.LayoutOptions.Center,
            Opacity = 0
        };
        RootGrid.Add(_modalView);
        await AnimateAsync(true);
    }
   
    /// <summary>
    /// Both fades use AnimationDurationInMs and run at the same time. If ShowContentAsync has not
    /// run, _modalView is null and dismissal goes straight to the base.
    /// </summary>
    private  Task AnimateAsync(bool isEntering)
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
