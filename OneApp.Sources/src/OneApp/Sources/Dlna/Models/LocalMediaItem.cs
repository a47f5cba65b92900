/*
 * Holds the id, title, artist, album and media type of a local media item, all mutable.
 */
namespace OneApp.Sources.Dlna.Models;

public class LocalMediaItem
{
    public string Id { get; set; }
    public string Title { get; set; }
    public string Artist { get; set; }
    public string Album { get; set; }
    public LocalMediaType Type { get; set; }
}
