// Stand-in for CommunityToolkit.Maui.MediaElement (not served): why a source could not be opened.
namespace CommunityToolkit.Maui.Core;

public class MediaFailedEventArgs : EventArgs
{
    public MediaFailedEventArgs(string errorMessage)
    {
        ErrorMessage = errorMessage;
    }

    public string ErrorMessage { get; }
}
