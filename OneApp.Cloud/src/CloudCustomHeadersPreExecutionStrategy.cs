/*
 * Adds caller-supplied headers to an outgoing request after the standard cloud headers set by
 * CloudPreExecutionStrategy, so each request carries the authorization and platform headers plus
 * the custom list.
 */
using System.Net.Http;
using OneApp.Core.Interfaces.Providers;
using OneApp.Core.Models.DeviceInfo;

namespace OneApp.Cloud;

public class CloudCustomHeadersPreExecutionStrategy : CloudPreExecutionStrategy
{
	private readonly List<KeyValuePair<string, string>> _customHeaders;

	public CloudCustomHeadersPreExecutionStrategy(string accessToken, IDeviceInfoProvider deviceInfoProvider,
		CoreDeviceInformation deviceInformation, List<KeyValuePair<string, string>> customHeaders) : base(accessToken,
		deviceInfoProvider, deviceInformation)
	{
		_customHeaders = customHeaders;
	}

	public override async Task FirePreExecutionAsync(HttpRequestMessage requestMessage)
	{
		await base.FirePreExecutionAsync(requestMessage);

		// Headers.Add appends rather than replaces, so a custom key matching a base header ends up
		// with both values, and content headers such as Content-Type throw here.
		foreach (KeyValuePair<string, string> customHeader in _customHeaders)
		{
			requestMessage.Headers.Add(customHeader.Key, customHeader.Value);
		}
	}
}
