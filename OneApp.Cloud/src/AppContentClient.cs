/*
 * Fetches content from CDN URLs and uploads data to URLs given by an upload specification,
 * building Request objects and handing them to the injected IHttpRequestExecutor. Downloads can
 * opt into an ETag cache strategy backed by the shared IETagCache. Uploads attach the
 * specification's headers before sending and an Azure post-execution strategy that receives the
 * messenger hub. How upload content is built depends on the platform reported by the device
 * information.
 */
using System.Net.Http;
using OneApp.Cloud.Http.Cache;
using OneApp.Cloud.Http.Execution.Requests;
using OneApp.Cloud.Http.Execution.Strategies;
using OneApp.Cloud.Models.ExecutionStrategies;
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Http;
using OneApp.Core.Models.ProductHealthCenter.Upload;
using OneApp.Logging;

namespace OneApp.Cloud;

public class AppContentClient : IAppContentClient
{
	private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(AppContentClient));

	private readonly IETagCache _eTagCache;

	private readonly IHttpRequestExecutor _httpRequestExecutor;
	private readonly CoreDeviceInformation _deviceInformation;

	private readonly ITinyMessengerHub _tinyMessengerHub;

	public AppContentClient(IHttpRequestExecutor httpRequestExecutor, ITinyMessengerHub tinyMessengerHub,
		IETagCache eTagCache, CoreDeviceInformation deviceInformation)
	{
		_tinyMessengerHub = tinyMessengerHub;
		_httpRequestExecutor = httpRequestExecutor;
		_eTagCache = eTagCache;
		_deviceInformation = deviceInformation;
	}

	public Task<Stream?> GetProductIconAsync(string cdnUrl, bool useETag = true)
	{
		Request request = new(cdnUrl);

		if (useETag)
		{
			// With useETag false no CachingStrategy is set, so the shared _eTagCache is not handed
			// to the request at all.
			request.CachingStrategy = new ETagCacheStrategy(_eTagCache, NotModifiedBehaviour.ReturnsNull);
		}

		return _httpRequestExecutor.GetAsync(request);
	}

	public async Task<bool> UploadImageAsync(SpecificationResponse uploadSpecification, Stream stream)
	{
		HttpContent content = null;
		// On iOS the stream is buffered into a byte array; a MemoryStream is read directly and any
		// other stream type is copied into memory first.
		if (_deviceInformation.PlatformType == PlatformType.iOS)
		{
			// MemoryStream.ToArray copies the whole buffer regardless of Position, while
			// CopyToAsync in the other branch starts at the stream's current position, so a partly
			// read non-memory stream uploads only its remainder.
			if (stream is MemoryStream ms)
			{
				content = new ByteArrayContent(ms.ToArray());
			}
			else
			{
				using MemoryStream buffer = new();
				await stream.CopyToAsync(buffer);
				content = new ByteArrayContent(buffer.ToArray());
			}
		}
		else
		{
			// StreamContent only wraps the caller's stream here; its bytes are read later, when
			// the executor sends the request.
			content = new StreamContent(stream);
		}

		// This path sends a PUT directly without looking at uploadSpecification.HttpMethod, unlike
		// UploadBytesAsync.
		RequestWithStreamContent request = new(uploadSpecification.UploadUrl, content)
		{
			AnalyticsName = "Upload",
			PreRequestExecutionStrategy =
				new CustomHeadersPreExecutionStrategy(uploadSpecification.Headers.ToList()),
			PostRequestExecutionStrategy = new AzurePostExecutionStrategy(_tinyMessengerHub)
		};

		return await _httpRequestExecutor.PutAsync(request);
	}

	public Task<bool> UploadBytesAsync(SpecificationResponse? uploadSpecification, byte[] bytesToUpload)
	{
		// An empty array fails fast: the error is logged, false is returned and no request is
		// built.
		if (uploadSpecification is null || !bytesToUpload.Any())
		{
			_logger.Error("Missing information to send");
			return Task.FromResult(false);
		}

		ByteArrayContent content = new ByteArrayContent(bytesToUpload);

		// A null Headers collection becomes an empty list, so no custom headers are added.
		RequestWithStreamContent request = new(uploadSpecification.UploadUrl, content)
		{
			AnalyticsName = "Upload Bytes",
			PreRequestExecutionStrategy =
				new CustomHeadersPreExecutionStrategy(uploadSpecification.Headers?.ToList() ??
				                                      new List<KeyValuePair<string, string>>()),
			PostRequestExecutionStrategy = new AzurePostExecutionStrategy(_tinyMessengerHub)
		};

		return PerformRequestMethodAsync(uploadSpecification, request);
	}

	public Task<Stream?> GetContentAsync(string cdnUrl, bool useETag = true)
	{
		Request request = new(cdnUrl);

		if (useETag)
		{
			request.CachingStrategy = new ETagCacheStrategy(_eTagCache, NotModifiedBehaviour.ReturnsNull);
		}

		return _httpRequestExecutor.GetAsync(request);
	}

	/// <summary>
	/// Dispatches on the specification's HttpMethod string; only an exact, case-sensitive match
	/// with "PUT" sends the request, so "put" or "POST" logs an error and yields false without any
	/// network call.
	/// </summary>
	private Task<bool> PerformRequestMethodAsync(SpecificationResponse? specificationResponse,
		RequestWithStreamContent request)
	{
		if (specificationResponse.HttpMethod == HttpMethod.Put.Method)
		{
			return _httpRequestExecutor.PutAsync(request);
		}

		_logger.Error($"Http method not supported; httpMethod={specificationResponse.HttpMethod}");

		return Task.FromResult(false);
	}
}
