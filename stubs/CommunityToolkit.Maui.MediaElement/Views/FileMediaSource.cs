// Stand-in for CommunityToolkit.Maui.MediaElement (not served): media read from a file on the device.
namespace CommunityToolkit.Maui.Views;

public sealed class FileMediaSource : MediaSource
{
    public FileMediaSource(string path)
    {
        Path = path;
    }

    public string Path { get; }

    public override string ToString() => Path;
}
