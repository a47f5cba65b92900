/*
 * Plain data for one track: id, play state, artist, album, title, artwork URL, an integer duration
 * and its ContentSource type.
 */
namespace OneApp.Core.Models.Content
{
    public class MusicMetadata
    {
        public string Id { get; set; }

        public bool IsPlaying { get; set; }

        public string Artist { get; set; }

        public string Album { get; set; }

        public string Title { get; set; }

        public string ImageUrl { get; set; }

        public int Duration { get; set; }

        public ContentSource Type { get; set; }
    }
}
