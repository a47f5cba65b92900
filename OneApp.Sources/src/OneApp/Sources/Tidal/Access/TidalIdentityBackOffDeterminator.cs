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

    /// <summary>
    /// True while the last recorded result, with or without a token, is younger than the cooldown.
    /// </summary>
    public bool ShouldBackoff() => _timestamp != default && DateTime.UtcNow - _timestamp < _cooldown;
}
