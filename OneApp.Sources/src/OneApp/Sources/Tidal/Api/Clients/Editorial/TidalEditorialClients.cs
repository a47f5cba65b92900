/*
 * Groups four editorial clients, one each for the featured, moods, genres and rising sections.
 * They share the same HTTP executor and Tidal identity and differ only in the path segment given
 * to each. A caller picks a section by property and then calls the same item methods on it.
 */
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Models.Http;
using OneApp.Sources.Tidal.Api.Clients;
using OneApp.Sources.Tidal.Access;

namespace OneApp.Sources.Tidal.Api.Clients.Editorial;

public class TidalEditorialClients
{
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
