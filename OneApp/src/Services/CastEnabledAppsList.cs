using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Images;
using System.Collections;
using System.Collections.Generic;

namespace OneApp.Services;

public class CastEnabledAppsList : ICastEnabledAppsList
{
    /// <summary>
    /// The setter replaces the entry at the given index in the shared static list.
    /// </summary>
    public ExternalApp this[int index]
    {
        get => CastEnabledAppsIds[index];
        set => CastEnabledAppsIds[index] = value;
    }

    public static ExternalApp GoogleHome { get; } = new("Google Home", new KeyValuePair<string, string>("com.google.android.apps.chromecast.app", "com.google.android.apps.chromecast.app"));
    /// <summary>
    /// Static, so every instance shares this list and any assignment through the indexer.
    /// </summary>
    private static List<ExternalApp> CastEnabledAppsIds { get; } = [
        new ExternalApp("Deezer", new KeyValuePair<string, string>("deezer.android.app", "deezer.android.app")),
        new ExternalApp("TuneIn", new KeyValuePair<string, string>("tunein.player", "tunein.player")),
        new ExternalApp("Spotify", new KeyValuePair<string, string>("com.spotify.music", "com.spotify.music")),
        new ExternalApp("Play Music", new KeyValuePair<string, string>("com.google.android.music", "com.google.android.music"))
    ];

    public IEnumerator<ExternalApp> GetEnumerator() => CastEnabledAppsIds.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
