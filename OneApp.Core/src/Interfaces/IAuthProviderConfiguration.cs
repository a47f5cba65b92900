/*
 * Minimal auth provider configuration: a Microsoft client id and a base URL.
 */
namespace OneApp.Core.Interfaces;

public interface IAuthProviderConfiguration
{
    string MicrosoftClientId { get; }
    string BaseUrl { get; }
}
