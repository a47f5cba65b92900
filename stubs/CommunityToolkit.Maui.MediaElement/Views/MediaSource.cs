// Stand-in for CommunityToolkit.Maui.MediaElement (not served): what a MediaElement plays. A string
// that is an absolute non-file URI becomes a URI source, any other string a file path.
namespace CommunityToolkit.Maui.Views;

public abstract class MediaSource
{
    public static MediaSource FromUri(Uri uri) => new UriMediaSource(uri);

    public static MediaSource FromFile(string path) => new FileMediaSource(path);

    public static MediaSource FromResource(string path) => new ResourceMediaSource(path);

    public static implicit operator MediaSource?(string? source) =>
        source is null ? null
        : Uri.TryCreate(source, UriKind.Absolute, out var uri) && !uri.IsFile ? FromUri(uri)
        : FromFile(source);
}
