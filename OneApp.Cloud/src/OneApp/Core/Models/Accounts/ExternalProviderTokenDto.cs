/*
 * JSON data shape for an external-provider token, with every field an optional string that
 * JsonPropertyName maps to a fixed camelCase name.
 */
using System.Text.Json.Serialization;

namespace OneApp.Core.Models.Accounts;

/// <summary>
/// The JSON names match the form parameter keys OAuthTokenRequester sends for the external-provider
/// grant, and flags such as AllowRegistration are carried as text, not booleans.
/// </summary>
internal class ExternalProviderTokenDto
{
	[JsonPropertyName("token")] public string? Token { get; set; }

	[JsonPropertyName("identityToken")] public string? IdentityToken { get; set; }

	[JsonPropertyName("provider")] public string? Provider { get; set; }

	[JsonPropertyName("allowRegistration")]
	public string? AllowRegistration { get; set; }

	[JsonPropertyName("emailMarketing")] public string? EmailMarketing { get; set; }

	[JsonPropertyName("authenticationContext")]
	public string? AuthenticationContext { get; set; }

	[JsonPropertyName("requestOrigin")] public string? RequestOrigin { get; set; }

	[JsonPropertyName("acceptedMainlandChinaOverseasTransferAndStoragePolicy")]
	public string? AcceptedMainlandChinaOverseasTransferAndStoragePolicy { get; set; }

	[JsonPropertyName("acceptedMainlandChinaBelletroProcessingPolicy")]
	public string? AcceptedMainlandChinaBelletroProcessingPolicy { get; set; }
}
