/*
 * Exposes a constant grid span of 2 for see-more media layouts.
 */
namespace OneApp.Helpers.Media
{
    public static class MediaSeeMoreGridHelper
    {
        public static int SeeMoreGridSpan { get => 2; }
    }
}
