using OneApp.Controls.Views.Common;

namespace OneApp.Controls.Views.Dialogs;

/// <summary>
/// Overlay of a context menu: the menu is placed under the bounds of the view it was opened from
/// (or centred without them) and fades in; a tap beside it dismisses it.
/// </summary>
public class ContextMenuOverlay : OverlayBase
{
    protected override bool WithBackground => true;

    public override async Task ShowContentAsync(View content, Rect? originBounds = null)
    {
        content.Opacity = 0;
        if (originBounds is { } origin)
        {
            content.HorizontalOptions = LayoutOptions.Start;
            content.VerticalOptions = LayoutOptions.Start;
            content.TranslationX = origin.X;
            content.TranslationY = origin.Bottom;
        }
        else
        {
            content.HorizontalOptions = LayoutOptions.Center;
            content.VerticalOptions = LayoutOptions.Center;
        }

        RootGrid.Add(content);
        await content.FadeTo(1, AnimationDurationInMs);
    }
}
