/*
 * Caches one HttpClient per combination of timeout, Wi-Fi preference and close-connection flag, so
 * callers asking for the same settings share a client. Each new client gets its handler from the
 * message handler factory and a User-Agent carrying the build version. A sign-out message clears
 * the cookies and empties the cache, so later requests build fresh clients.
 */
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Interfaces.Providers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Messaging;
using OneApp.Utilities.Extensions;
using System.Net.Http.Headers;
using Lock = System.Threading.Lock;

namespace OneApp.Application.Factories;

public class HttpClientFactory : IHttpClientFactory
{
    private readonly IDeviceInfoProvider _deviceInfoProvider;
    protected IHttpMessageHandlerFactory MessageHandlerFactory { get; }
    /// <summary>
    /// Cache keyed by all three settings; changing only one of them, such as the timeout from 30 s
    /// to 60 s, yields a separate client.
    /// </summary>
    private readonly Dictionary<(TimeSpan timeout, bool prefersWifi, bool closeConnection), HttpClient> _httpClients = [];
    private readonly Lock _lock = new();
    private readonly ICookieContainer _cookieContainer;

    public HttpClientFactory(IDeviceInfoProvider deviceInfoProvider, IHttpMessageHandlerFactory messageHandlerFactory, ITinyMessengerHub tinyMessengerHub, ICookieContainer cookieContainer)
    {
        _deviceInfoProvider = deviceInfoProvider.ThrowIfParameterIsNull(nameof(deviceInfoProvider));
        _cookieContainer = cookieContainer;
        MessageHandlerFactory = messageHandlerFactory;
        // The subscription starts in the constructor, so sign-out handling is active as soon as
        // the factory exists.
        tinyMessengerHub.Subscribe<SignedOutMessage>(HandleSignOut);
    }

    public virtual HttpClient GetHttpClient(bool prefersWifi, TimeSpan timeout, bool closeConnection = false)
    {
        // The lock covers lookup, creation and insertion, so two threads asking for the same key
        // at once get one client: the second waits and then finds the first one's entry.
        using var lockScope = _lock.EnterScope();

        if (_httpClients.ContainsKey((timeout, prefersWifi, closeConnection)))
        {
            return _httpClients[(timeout, prefersWifi, closeConnection)];
        }

        var client = CreateClient(prefersWifi, timeout, closeConnection);

        SetupClient(timeout, client);

        _httpClients[(timeout, prefersWifi, closeConnection)] = client;

        return client;
    }

    private HttpClient CreateClient(bool prefersWifi, TimeSpan timeout, bool closeConnection, bool shouldOverrideConnectionTimeout = false)
    {
        return new HttpClient(MessageHandlerFactory.CreateMessageHandler(prefersWifi, timeout, closeConnection, shouldOverrideConnectionTimeout))
        {
            Timeout = timeout
        };
    }

    private void SetupClient(TimeSpan timeout, HttpClient client)
    {
        client.Timeout = timeout;
        // Clearing first leaves exactly one product token in the User-Agent header.
        client.DefaultRequestHeaders.UserAgent.Clear();
        client.DefaultRequestHeaders.UserAgent.Add(new ProductInfoHeaderValue("BelreRa", _deviceInfoProvider.BuildVersionNumber));
    }

    private void HandleSignOut(SignedOutMessage message)
    {
        _cookieContainer.ClearCookies();

        using var lockScope = _lock.EnterScope();

        // After this, the next GetHttpClient call for any key builds a new client through
        // CreateClient.
        _httpClients.Clear();
    }
}
