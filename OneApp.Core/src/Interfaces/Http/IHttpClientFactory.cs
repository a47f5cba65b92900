/*
 * Supplies an HttpClient chosen by Wi-Fi preference, timeout and a connection-closing flag.
 */
using System;
using System.Net.Http;

namespace OneApp.Core.Interfaces.Http;

public interface IHttpClientFactory
{
    HttpClient GetHttpClient(bool prefersWifi, TimeSpan timeout, bool closeConnection = false);
}
