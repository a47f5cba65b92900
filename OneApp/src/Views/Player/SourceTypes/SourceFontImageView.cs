using OneApp.Core.Models.FontImage;

namespace OneApp.Views.Player.SourceTypes;

/// <summary>
/// Source shown in the player header by its icon alone.
/// </summary>
public class SourceFontImageView : SourceIconWithTextBaseView
{
    public SourceFontImageView(FontImageEnum icon) : base(icon, null)
    {
    }
}
