/*
 * Placeholder track holding only an id and an artist name, with a null name and every other base
 * field null or 0, and reporting no specific provider.
 */
using OneApp.Dratedex.Api.Common;

namespace OneApp.Dratedex.Api.Content.Models.Tracks
{
    public class DummyTrack : Track
    {
        public DummyTrack(string id, string artistName) : base(id, null, artistName, null, null, 0, null, 0, null, null, null, null)
        {
        }

        public override ContentProvider? GetContentProvider()
        {
            return ContentProvider.Unknown;
        }
    }
}
