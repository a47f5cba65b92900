namespace OneApp.Views.Player;

/// <summary>
/// Fixed sizes of the player's meta text bar.
/// </summary>
internal static class Size
{
    /// <summary>
    /// Height of the title and artist rows together.
    /// </summary>
    public const int HeightTextView = 48;

    /// <summary>
    /// Width and height of the player's icons (favourite, queue, CD changer), which size the icon
    /// columns beside the text.
    /// </summary>
    public const int BaseIconWidthHeight = 24;
}
