/*
 * Shows a cover image in a rounded, borderless frame and swaps it with a fade-out and fade-in when
 * given a new absolute URL.
 */
using Microsoft.Maui.Controls.Shapes;

namespace OneApp.Views.Player;

public class PlayerPhoneSmallArtCoverView : Border
{
    private Image _image = new();

    public PlayerPhoneSmallArtCoverView()
    {
        GenerateDesign();
    }

    public void UpdateArtCover(string artCoverUrl)
    {
        // Strings that do not parse as absolute URIs, null included, are ignored, and the current
        // image stays.
        if (!Uri.TryCreate(artCoverUrl, UriKind.Absolute, out Uri artCoverUrlToUse))
        {
            return;
        }

        // The fade and source swap run on the main thread and are not awaited, so the caller
        // returns before the animation ends.
        Microsoft.Maui.ApplicationModel.MainThread.InvokeOnMainThreadAsync(async () =>
        {
            await _image.FadeTo(0);
            _image.Source = ImageSource.FromUri(artCoverUrlToUse);
            await _image.FadeTo(1);
        });
    }

    private void GenerateDesign()
    {
        StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(8) };
        StrokeThickness = 0;
        VerticalOptions = LayoutOptions.Start;
        HorizontalOptions = LayoutOptions.Start;
        Content = _image;
    }
}
