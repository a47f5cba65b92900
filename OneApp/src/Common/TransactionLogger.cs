/*
 * Times one operation and posts a text log of it to the critical transaction endpoint. Callers set
 * the shared RestClient with SetRestClient, get a fresh instance from CreateInstance, call Begin,
 * then await End. End stops the timer, appends the platform, an optional message and the elapsed
 * milliseconds, and posts the text.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using OneApp.RestService;
using Xamarin.Forms;

namespace OneApp.Common
{
    public class TransactionLogger
    {
        /// <summary>
        /// Shared by every instance; if it is still null when End posts, the exception is caught in
        /// End and logged, not thrown to the caller.
        /// </summary>
        private static RestClient restClient;
        private const string TRANSACTION_LOGGER_URL = "Logger/CriticalTransaction";

        private Stopwatch stopwatch;
        private string transactionID;
        private string transactionLogMsg = string.Empty;

        private TransactionLogger()
        {
            stopwatch = new Stopwatch();
        }

        public static void SetRestClient(RestClient client)
        {
            restClient = client;
        }

        public static TransactionLogger CreateInstance()
        {
            return new TransactionLogger();
        }

        public void Begin(string transactionType)
        {
            transactionLogMsg = $"TransactionType={transactionType}";
            // Start resumes a stopped Stopwatch without resetting it, so a reused instance adds to
            // its earlier elapsed time.
            stopwatch.Start();
        }

        public async Task End(string logMsg)
        {
            try
            {
                stopwatch.Stop();

                if (string.IsNullOrEmpty(logMsg))
                {
                    // Example: Begin("Sync") then End(null) on Android gives TransactionType=Sync,
                    // Platform=Android and Duration=250.5 on separate lines.
                    transactionLogMsg += string.Format("\nPlatform={0}\nDuration={1}",
                                            Device.RuntimePlatform,
                                            stopwatch.Elapsed.TotalMilliseconds);
                }
                else
                {
                    transactionLogMsg += string.Format("\nPlatform={0}\n{1}\nDuration={2}",
                                            Device.RuntimePlatform,
                                            logMsg,
                                            stopwatch.Elapsed.TotalMilliseconds);
                }

                await AddTransactionLog(transactionLogMsg);
            }
            catch (Exception ex)
            {
                Logger.AddErrorLog(ex);
            }
        }

        public string GetTransactionID()
        {
            // The GUID is created lazily, once per instance, so repeated calls return the same
            // value.
            if (string.IsNullOrEmpty(transactionID))
            {
                transactionID = System.Guid.NewGuid().ToString();
            }

            return transactionID;
        }

        private static async Task AddTransactionLog(string logMsg)
        {
            await restClient.PostAsync<string>(TRANSACTION_LOGGER_URL, logMsg);
        }
    }
}
