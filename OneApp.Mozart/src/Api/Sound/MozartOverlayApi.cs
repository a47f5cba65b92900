/*
 * Plays overlay audio on the device, either spoken text or a URI, by building a
 * MozartOverlayPlayRequest and posting it through the shared executor.
 */
using OneApp.Logging;

namespace OneApp.Mozart.Api.Sound;

internal class MozartOverlayApi(MozartRequestExecutor executor)
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("MozartOverlayApi");
    private readonly MozartRequestExecutor _executor = executor;   
    
  
   
    public Task<MozartEmptyResponse> PlayStringAsync(string text)
    {
        var body = new MozartOverlayPlayRequest { 
            TextToSpeech = new MozartTextToSpeech() {
            Text = text
        }
        };
        return _executor.Execute(api => api.PostOverlayPlayAsync(body));
    }

    /// <summary>
    /// When volume is null, VolumeAbsolute in the request is left null. The body is built before
    /// the lambda and captured by it.
    /// </summary>
    public Task<MozartEmptyResponse> PlayUriAsync(string uri, int? volume=null)
    {
        var body = new MozartOverlayPlayRequest
        {
            VolumeAbsolute = volume,
            Uri = new MozartUri
            {
                Location = uri
            }
        };
        return _executor.Execute(api => api.PostOverlayPlayAsync(body));
    }

   
}
