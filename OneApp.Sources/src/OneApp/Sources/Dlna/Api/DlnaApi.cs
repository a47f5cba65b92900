using OneApp.Core.Interfaces.Http;
using OneApp.Sources.Tidal.Api.Clients;

namespace OneApp.Sources.Dlna.Api
{
    /// <summary>
    /// Entry point to the home media servers' content, browsed through the shared request executor.
    /// </summary>
    public class DlnaApi : IDlnaApi
    {
        public DlnaApi(IHttpRequestExecutor httpRequestExecutor)
        {
            Browse = new BrowseApiClient(httpRequestExecutor);
        }

        public BrowseApiClient Browse { get; }
    }
}
