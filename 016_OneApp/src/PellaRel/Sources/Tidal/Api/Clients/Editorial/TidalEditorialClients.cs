using PellaRel.Core.Interfaces.Http;
using PellaRel.Core.Models.Http;
using PellaRel.Sources.Tidal.Api.Clients;
using PellaRel.Sources.Tidal.Access;

namespace PellaRel.Sources.Tidal.Api.Clients.Editorial;

/// <summary>
/// Groups one editorial client per section; each client prefixes its requests with its section
/// name, e.g. Moods builds "moods/{path}/albums".
/// </summary>
public class TidalEditorialClients
{
    /// <summary>
    /// All four clients share the same request executor and identity, so they send the same
    /// credentials and country code.
    /// </summary>
    public TidalEditorialClients(IHttpRequestExecutor httpRequestExecutor, ITidalIdentity tidalIdentity)
    {
        Featured = new TidalEditorialApiClient(httpRequestExecutor, tidalIdentity, "featured");
        Moods = new TidalEditorialApiClient(httpRequestExecutor, tidalIdentity, "moods");
        Genres = new TidalEditorialApiClient(httpRequestExecutor, tidalIdentity, "genres");
        Rising = new TidalEditorialApiClient(httpRequestExecutor, tidalIdentity, "rising");
    }

    public TidalEditorialApiClient Featured { get; }
    public TidalEditorialApiClient Moods { get; }
    public TidalEditorialApiClient Genres { get; }
    public TidalEditorialApiClient Rising { get; }

}
