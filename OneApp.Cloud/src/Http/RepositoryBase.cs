using System;
using System.Net;
using System.Threading.Tasks;
using OneApp.Cloud.Exceptions;
using OneApp.Cloud.Models.Base;
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Interfaces.Providers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Http;
using OneApp.Core.Models.Messaging;
using OneApp.Logging;

namespace OneApp.Cloud.Http
{
    /// <summary>
    /// Builds requests to the cloud (absolute URL from the configured base, the cloud's headers and
    /// failure handling) and runs them, turning every outcome into a RalvinexCloudRepositoryResponse
    /// instead of an exception.
    /// </summary>
    public abstract class RepositoryBase
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("RepositoryBase");

        private readonly ICloudConfiguration _cloudConfiguration;
        private readonly Lazy<ITinyMessengerHub> _messengerHub;

        protected RepositoryBase(IHttpRequestExecutor httpRequestExecutor, IAccessTokenStorage accessTokenStorage,
            ICloudConfiguration cloudConfiguration, IDeviceInfoProvider deviceInfoProvider,
            CoreDeviceInformation deviceInformation, Lazy<ITinyMessengerHub> messengerHub)
        {
            HttpRequestExecutor = httpRequestExecutor;
            AccessTokenStorage = accessTokenStorage;
            DeviceInfoProvider = deviceInfoProvider;
            DeviceInformation = deviceInformation;
            _cloudConfiguration = cloudConfiguration;
            _messengerHub = messengerHub;
        }

        protected IHttpRequestExecutor HttpRequestExecutor { get; }

        protected IAccessTokenStorage AccessTokenStorage { get; }

        protected IDeviceInfoProvider DeviceInfoProvider { get; }

        protected CoreDeviceInformation DeviceInformation { get; }

        protected ITinyMessengerHub MessengerHub => _messengerHub.Value;

        protected bool IsAuthenticated => AccessTokenStorage.IsSignedIn();

        /// <summary>
        /// An absolute http(s) URL is kept; a path, with or without a leading slash, is put after
        /// the configured base URL.
        /// </summary>
        protected Uri GetAbsoluteUri(string url)
        {
            if (Uri.TryCreate(url, UriKind.Absolute, out Uri absolute) &&
                (absolute.Scheme == Uri.UriSchemeHttp || absolute.Scheme == Uri.UriSchemeHttps))
            {
                return absolute;
            }

            return new Uri(_cloudConfiguration.BaseUrl.TrimEnd('/') + "/" + url.TrimStart('/'));
        }

        protected Request CreateRequest(string url, string analyticsName)
        {
            return ConfigureRequest(new Request(GetAbsoluteUri(url).AbsoluteUri) { AnalyticsName = analyticsName });
        }

        protected RequestWithContent<T> CreateRequest<T>(T content, string url, string analyticsName)
        {
            return ConfigureRequest(new RequestWithContent<T>(GetAbsoluteUri(url).AbsoluteUri, content) { AnalyticsName = analyticsName });
        }

        protected Request CreateRequestWithStrategy(string url, string analyticsName, IPreExecutionStrategy preExecutionStrategy)
        {
            return ConfigureRequest(new Request(GetAbsoluteUri(url).AbsoluteUri) { AnalyticsName = analyticsName }, preExecutionStrategy);
        }

        /// <summary>
        /// A call to WeChat, not to the cloud: it carries none of the cloud's headers or token.
        /// </summary>
        protected Request CreateWeChatRequest(string url, string analyticsName)
        {
            return new Request(url)
            {
                AnalyticsName = analyticsName,
                PostRequestExecutionStrategy = new CloudPostExecutionStrategy(MessengerHub)
            };
        }

        /// <summary>
        /// Without a pre-execution strategy the request gets the cloud's standard headers and the
        /// current access token.
        /// </summary>
        protected T ConfigureRequest<T>(T request, IPreExecutionStrategy preExecutionStrategy = null) where T : Request
        {
            request.PreRequestExecutionStrategy = preExecutionStrategy ??
                new CloudPreExecutionStrategy(AccessTokenStorage.AccessToken, DeviceInfoProvider, DeviceInformation);
            request.PostRequestExecutionStrategy = new CloudPostExecutionStrategy(MessengerHub);
            return request;
        }

        /// <summary>
        /// Tells the app that the cloud no longer accepts this token.
        /// </summary>
        protected void HandleUnauthenticatedResponse(string accessToken)
        {
            MessengerHub.Publish(new NotAuthenticatedMessage(accessToken));
        }

        protected Task<RalvinexCloudRepositoryResponse<T>> ExecuteGetRequestAsync<T>(Request request, string errorMessage) where T : class
            => ExecuteAsync(() => HttpRequestExecutor.GetAsync<T>(request), request, errorMessage);

        protected Task<RalvinexCloudRepositoryResponse<T>> ExecutePostRequestAsync<T>(Request request, string errorMessage) where T : class
            => ExecuteAsync(() => HttpRequestExecutor.PostAsync<T>(request), request, errorMessage);

        protected Task<RalvinexCloudRepositoryResponse<T>> ExecutePutRequestAsync<T>(Request request, string errorMessage) where T : class
            => ExecuteAsync(() => HttpRequestExecutor.PutAsync<T>(request), request, errorMessage);

        protected Task<RalvinexCloudRepositoryResponse<T>> ExecuteDeleteRequestAsync<T>(Request request, string errorMessage) where T : class
            => ExecuteAsync(() => HttpRequestExecutor.DeleteAsync<T>(request), request, errorMessage);

        /// <summary>
        /// A failed answer gives IsSuccess false, the not-found and forbidden flags, the cloud's
        /// error code and the caller's message; a call that could not be made gives only the message.
        /// </summary>
        private static async Task<RalvinexCloudRepositoryResponse<T>> ExecuteAsync<T>(Func<Task<T>> send, Request request, string errorMessage)
        {
            try
            {
                return new RalvinexCloudRepositoryResponse<T> { Data = await send(), IsSuccess = true };
            }
            catch (CloudResponseException ex)
            {
                _logger.Warn($"{errorMessage}: {request.Url} returned {(int)ex.StatusCode} {ex.ErrorCode}");
                return new RalvinexCloudRepositoryResponse<T>
                {
                    IsNotFound = ex.StatusCode == HttpStatusCode.NotFound,
                    IsForbidden = ex.StatusCode == HttpStatusCode.Forbidden,
                    ErrorCode = ex.ErrorCode,
                    ErrorMessage = errorMessage
                };
            }
            catch (Exception ex)
            {
                _logger.Warn(ex, $"{errorMessage}: {request.Url}");
                return new RalvinexCloudRepositoryResponse<T> { ErrorMessage = errorMessage };
            }
        }
    }
}
