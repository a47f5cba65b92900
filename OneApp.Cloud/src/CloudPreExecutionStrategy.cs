/*
 * Prepares each outgoing cloud request by setting a bearer Authorization header when an access
 * token is present and adding origin, platform, OS version and app version headers. Derived
 * strategies override FirePreExecutionAsync and call this version first.
 */
using System.Net.Http.Headers;
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Interfaces.Providers;
using OneApp.Core.Models.DeviceInfo;

namespace OneApp.Cloud;

public class CloudPreExecutionStrategy(
	string accessToken,
	IDeviceInfoProvider? deviceInfoProvider = null,
	CoreDeviceInformation? deviceInformation = null)
	: IPreExecutionStrategy
{
	private readonly string? _accessToken = accessToken;
	private readonly IDeviceInfoProvider? _deviceInfoProvider = deviceInfoProvider;
	private readonly CoreDeviceInformation? _deviceInformation = deviceInformation;

	public virtual Task FirePreExecutionAsync(HttpRequestMessage requestMessage)
	{
		// A null, empty or whitespace token leaves Authorization unset rather than sending an
		// empty bearer value.
		if (!string.IsNullOrWhiteSpace(_accessToken))
		{
			requestMessage.Headers.Authorization = new AuthenticationHeaderValue("Bearer", _accessToken);
		}

		requestMessage.Headers.Add("X-RequestOrigin", "OneApp");
		// The device providers are optional constructor arguments; when omitted, these header
		// values are null.
		requestMessage.Headers.Add("X-PlatformVersion", _deviceInfoProvider?.OSVersion);
		requestMessage.Headers.Add("X-AppVersion", _deviceInfoProvider?.VersionNumber);
		requestMessage.Headers.Add("X-Platform", _deviceInformation?.PlatformType.ToString());

		return Task.FromResult(0);
	}
}
