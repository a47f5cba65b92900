/*
 * Stores values as JSON in MAUI SecureStorage under a key chosen by the caller, blocking on the
 * storage calls so callers stay synchronous. Save removes the old entry, serializes the value and
 * then writes it, with PerfTrace marks under "SignIn" between the steps. Load returns default for
 * a missing, blank or failing entry.
 */
using OneApp.Core.Interfaces.Providers;
using OneApp.Logging;
using System.Text.Json;

namespace OneApp.Providers
{
    internal class SecuredDataProvider : ISecuredDataProvider
    {
        public SecuredDataProvider()
        {
        }

        public void Save<T>(string key, T data)
        {
            PerfTrace.TimeMark("SignIn", "Start secure delete");
            Delete(key);

            PerfTrace.TimeMark("SignIn", "Start secure serialize");
            var jsonData = JsonSerializer.Serialize(data);

            PerfTrace.TimeMark("SignIn", "Start secure set");
            // Wait blocks until the write finishes; a failure comes out of Save as an
            // AggregateException, since Save has no catch.
            Microsoft.Maui.Storage.SecureStorage.SetAsync(key, jsonData).Wait();
        }

        public void Delete(string providerName)
        {
            Microsoft.Maui.Storage.SecureStorage.Remove(providerName);
        }

        public T? Load<T>(string key)
        {
            try
            {
                var jsonData = Microsoft.Maui.Storage.SecureStorage.GetAsync(key).Result;
                if (!string.IsNullOrWhiteSpace(jsonData))
                {
                    return JsonSerializer.Deserialize<T>(jsonData);
                }
                return default;
            }
            catch (System.Exception)
            {
                return default;
            }
        }
    }
}
