/*
 * Keeps a task's loading indicator visible for at least one second, then clears IsTaskLoading on
 * the main thread. Example: loading started 300 ms ago, so it waits 700 ms; after 1.2 s it clears
 * at once.
 */
using System;
using System.Threading.Tasks;
using OneApp.Utilities.Threading;

namespace OneApp.Application.Providers.ProductSetup.Tasks
{
    public static class SetupTaskExtensions
    {
        private const int MinimumLoadTimeInMS = 1000;

        public static async Task StopLoadingSoonAsync<TValue>(this SetupTask<TValue> task, DateTime startedLoadingTime)
        {
            var timeLoading = DateTime.UtcNow.Subtract(startedLoadingTime);
            if (timeLoading.TotalMilliseconds < 1000)
            {
                await Task.Delay(MinimumLoadTimeInMS - timeLoading.Milliseconds);
            }

            UiContext.InvokeOnMainThread(() => task.IsTaskLoading = false);
        }
    }
}
