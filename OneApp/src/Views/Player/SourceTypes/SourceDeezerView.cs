using OneApp.Controls.Views.Custom;
using OneApp.Core.Models.Images;

namespace OneApp.Views.Player.SourceTypes;

/// <summary>
/// Streaming-service source shown in the player header by the Deezer logo with its name.
/// </summary>
public class SourceDeezerView : ContentView
{
    public SourceDeezerView()
    {
        Content = new CustomImage
        {
            LocalImage = ImageType.DeezerLogoWithText,
            HeightRequest = 24,
            Aspect = Aspect.AspectFit,
            VerticalOptions = LayoutOptions.Center,
            InputTransparent = true
        };
    }
}
