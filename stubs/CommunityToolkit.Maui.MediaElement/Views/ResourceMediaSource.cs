// Stand-in for CommunityToolkit.Maui.MediaElement (not served): media shipped in the app package.
namespace CommunityToolkit.Maui.Views;

public sealed class ResourceMediaSource : MediaSource
{
    public ResourceMediaSource(string path)
    {
        Path = path;
    }

    public string Path { get; }

    public override string ToString() => Path;
}
