/*
 * Declares a product's logging controls: anonymous automatic log reporting, debug logging, and a
 * manual log upload tied to a session key.
 */
namespace OneApp.Core.Interfaces.Product;

public interface IProductLoggingManager
{
	Task<bool> SetAutomaticAnonymousLogReportingAsync(bool enabled);
	Task<bool> SetDebugLoggingAsync(bool enabled);
	Task<bool> StartManualLogUploadAsync(string sessionKey, string? comments = null, TimeSpan? waitForCompletionTimeout = null);
}
