using System;

namespace OneApp.Cloud.DTO.Media;

/// <summary>
/// One promoted playlist: its Tidal id and the time from which it is shown (none: shown at once).
/// </summary>
public class TidalPlaylistPromotionEntryDto
{
    public Guid? Uuid { get; set; }

    public DateTime? releaseDateTimeUtc { get; set; }
}
