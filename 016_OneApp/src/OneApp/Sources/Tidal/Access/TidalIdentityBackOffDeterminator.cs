using System;
using OneApp.Core.Models.Media;

namespace OneApp.Sources.Tidal.Access;

/// <summary>
/// Remembers the most recent cloud result and when it arrived, using a 10-second cooldown.
/// </summary>
public class TidalIdentityBackOffDeterminator
{
    private readonly TimeSpan _cooldown = TimeSpan.FromSeconds(10);
    private TidalAccessToken _latestAccessTokenDto;
    private DateTime _timestamp;

    public void SetLatestResult(TidalAccessToken tidalAccessTokenDto)
    {
        _latestAccessTokenDto = tidalAccessTokenDto;
        _timestamp = DateTime.UtcNow;
    }
}
