/*
 * Serves on-device media: special folders as roots, their sub-items, media and artwork by id, and
 * song artwork limited by a maximum side length.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Sources.Dlna.Models;

namespace OneApp.Services.MediaServer;

public interface ILocalMediaProvider
{
    IEnumerable<LocalMediaItem> SpecialFolders { get; }
    ICollection<LocalMediaItem> GetSubItems(LocalMediaItem item);
    Task<LocalMediaResult> GetMediaAsync(string mediaId);
    Task<LocalMediaResult> GetArtworkAsync(string mediaId);
    byte[] GetArtworkForSong(string id, int maxSideLength);
}
