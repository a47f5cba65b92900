/*
 * Carries an external login token with its request context. The init-only fields are fixed at
 * creation, while the nullable string options and consents can be set afterwards.
 */
namespace OneApp.Core.Models.Accounts;

public class ExternalProviderToken
{
    public string Token { get; init; }

    public string IdentityToken { get; init; }

    public string Provider { get; init; }

    public string? AllowRegistration { get; set; }

    public string? EmailMarketing { get; set; }

    public string AuthenticationContext { get; init; }

    public string RequestOrigin { get; init; }

    public string? AcceptedMainlandChinaOverseasTransferAndStoragePolicy { get; set; }

    public string? AcceptedMainlandChinaBelletroProcessingPolicy { get; set; }
}
