/*
 * Browses a DLNA content tree through SimpleContentBrowser and fetches at most 50 items per
 * request. The constructor also sets PrefersWifi on the executor it receives, so every other
 * holder of that executor sees the change.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Http;
using OneApp.Sources.Dlna.Managers;

namespace OneApp.Sources.Tidal.Api.Clients;

public class BrowseApiClient
{
    private readonly SimpleContentBrowser _browser;

    public BrowseApiClient(IHttpRequestExecutor httpRequestExecutor)
    {
        httpRequestExecutor.PrefersWifi = true;
        
        _browser = new SimpleContentBrowser(httpRequestExecutor)
        {
            MaxItemReturnedPerRequest = 50
        };
    }

    /// <summary>
    /// The defaults start at object "0", the DLNA root, and index 0. The null argument and
    /// CancellationToken.None go straight to GetTreeAsync.
    /// </summary>
    public Task<ICollection<Dlna.Models.MediaObject>> BrowseItemsAsync(System.Uri contentUri, string objectId = "0", int startIndex = 0)
        => _browser.GetTreeAsync(contentUri, null, objectId, startIndex, CancellationToken.None);
}
