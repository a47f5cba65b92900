/*
 * A monitor task that asks the speaker link group manager to check the speaker link setup on each
 * run; when run by ProductMonitor, this happens 5 seconds after start and then every 15 seconds.
 */
using System;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Monitors;
using System.Threading.Tasks;
using OneApp.Application.Interfaces.Managers;
using OneApp.Core.Interfaces.Managers;

// ReSharper disable once CheckNamespace
namespace OneApp.Application.Monitors
{
    public class ProductSpeakerLinkSetupDetectionTask : IProductMonitorTask
    {
        private readonly ISpeakerLinkGroupManager _speakerLinkGroupManager;

        public TimeSpan StartupDelay { get; } = TimeSpan.FromSeconds(5);
        public TimeSpan LoopTime { get; } = TimeSpan.FromSeconds(15);

        public ProductSpeakerLinkSetupDetectionTask(ISpeakerLinkGroupManager speakerLinkGroupManager)
        {
            _speakerLinkGroupManager = speakerLinkGroupManager;
        }

        public string Name => "SpeakerLinkSetupDetectionTask";

        /// <summary>
        /// Keeps neither the product list nor the rerun callback, so each run depends only on the
        /// group manager.
        /// </summary>
        public void Initialize(IProductList productList, Action rerunCallback)
        {
        }

        public async Task RunMonitorAsync(System.Threading.CancellationToken token)
        {
            await _speakerLinkGroupManager.CheckSpeakerLinkSetupAsync();
        }
    }
}
