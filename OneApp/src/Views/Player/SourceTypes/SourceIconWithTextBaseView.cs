using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Labels;
using OneApp.Core.Models.FontImage;

namespace OneApp.Views.Player.SourceTypes;

/// <summary>
/// Source shown in the player header: a white font icon followed by the source's name. Either part
/// may be left out. Taps go through to the header's source container.
/// </summary>
public class SourceIconWithTextBaseView : HorizontalStackLayout
{
    public SourceIconWithTextBaseView(FontImageEnum? icon, string? text)
    {
        Spacing = 8;

        if (icon is { } fontImage)
        {
            Add(new FontImageView
            {
                FontImage = fontImage,
                TextColor = Colors.White,
                FontSize = 24,
                VerticalOptions = LayoutOptions.Center,
                InputTransparent = true
            });
        }

        if (!string.IsNullOrEmpty(text))
        {
            Add(new B12Label
            {
                Text = text,
                TextColor = Colors.White,
                LineBreakMode = LineBreakMode.TailTruncation,
                VerticalOptions = LayoutOptions.Center,
                InputTransparent = true
            });
        }
    }
}
