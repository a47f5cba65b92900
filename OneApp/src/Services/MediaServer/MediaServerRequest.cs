/*
 * Holds a request's URI and headers; ToString gives the URI text, or null when no URI is set.
 */
namespace OneApp.Services.MediaServer;

public class MediaServerRequest {
    public Dictionary<string, string> Headers { get; } = new();
    public Uri RequestUri { get; set; }

    public override string ToString() {
        return RequestUri?.ToString();
    }
}
