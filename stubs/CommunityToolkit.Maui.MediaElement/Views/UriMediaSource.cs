// Stand-in for CommunityToolkit.Maui.MediaElement (not served): media streamed from an address.
namespace CommunityToolkit.Maui.Views;

public sealed class UriMediaSource : MediaSource
{
    public UriMediaSource(Uri uri)
    {
        Uri = uri;
    }

    public Uri Uri { get; }

    public override string ToString() => Uri.ToString();
}
