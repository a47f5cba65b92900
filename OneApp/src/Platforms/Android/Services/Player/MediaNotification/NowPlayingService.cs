/*
 * Gives no image for any URL, because GetImage always returns null.
 */
using OneApp.Application.Services.Radio;

namespace OneApp.Platforms.Android.Services.Player.MediaNotification
{
    public class NowPlayingService : INowPlayingService
    {
        public object? GetImage(string url)
        {
            return null;
        }
    }
}
