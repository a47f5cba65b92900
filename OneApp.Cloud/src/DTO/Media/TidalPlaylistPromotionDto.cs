using System;
using System.Collections.Generic;

namespace OneApp.Cloud.DTO.Media;

/// <summary>
/// The promoted Tidal playlists file from app content: one entry a playlist, keyed by name.
/// </summary>
public class TidalPlaylistPromotionDto : Dictionary<string, TidalPlaylistPromotionEntryDto>
{
}
