/*
 * Gets an image for a URL, typed as object, so callers must know the concrete image type.
 */
namespace OneApp.Application.Services.Radio;

public interface INowPlayingService
{
    object GetImage(string url);
}
