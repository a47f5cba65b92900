// Stand-in for FFImageLoading.Maui (not served): the logger interface the app implements for the
// image loader.
namespace FFImageLoading.Helpers;

public interface IMiniLogger
{
    void Debug(string message);

    void Error(string errorMessage);

    void Error(string errorMessage, Exception ex);
}
