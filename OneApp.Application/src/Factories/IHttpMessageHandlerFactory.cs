/*
 * Builds an HttpMessageHandler from a Wi-Fi preference, a timeout and two optional connection
 * flags.
 */
namespace OneApp.Application.Factories;

public interface IHttpMessageHandlerFactory
{
    HttpMessageHandler CreateMessageHandler(bool prefersWifi, TimeSpan timeout, bool closeConnection = false, bool shouldOverrideConnectionTimeout = false);
}
