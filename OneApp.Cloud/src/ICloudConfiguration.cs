/*
 * Read-only client id, secret, base URL and scopes for reaching the cloud.
 */
namespace OneApp.Cloud
{
    public interface ICloudConfiguration
    {
        string ClientId { get; }

        string ClientSecret { get; }

        string BaseUrl { get; }

        string Scopes { get; }
    }
}
