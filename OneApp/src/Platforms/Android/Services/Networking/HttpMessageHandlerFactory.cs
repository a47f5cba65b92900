using System.Net.Http;
using OneApp.Application.Factories;

namespace OneApp.Platforms.Android.Services.Networking;

/// <summary>
/// Builds the handlers of the app's HTTP clients. The connection timeout is the call's timeout
/// when asked to override it; closeConnection sends "Connection: close" and keeps no pooled
/// connection. Requests go over the phone's active network, whatever prefersWifi says.
/// </summary>
public class HttpMessageHandlerFactory : IHttpMessageHandlerFactory
{
    public HttpMessageHandler CreateMessageHandler(bool prefersWifi, TimeSpan timeout, bool closeConnection = false, bool shouldOverrideConnectionTimeout = false)
    {
        var handler = new SocketsHttpHandler();
        if (shouldOverrideConnectionTimeout)
        {
            handler.ConnectTimeout = timeout;
        }

        if (!closeConnection)
        {
            return handler;
        }

        handler.PooledConnectionLifetime = TimeSpan.Zero;
        return new CloseConnectionHandler(handler);
    }

    private sealed class CloseConnectionHandler : DelegatingHandler
    {
        public CloseConnectionHandler(HttpMessageHandler innerHandler) : base(innerHandler)
        {
        }

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            request.Headers.ConnectionClose = true;
            return base.SendAsync(request, cancellationToken);
        }
    }
}
