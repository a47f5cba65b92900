/*
 * Builds two shortcuts once in the constructor: one opens product setup selection, the other puts
 * products into standby. The standby action first sends an all-standby command through the first
 * connected product that returns a task for it. It then sends individual standby requests to
 * reachable products that support standby but not standby-all.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Shortcuts;
using OneApp.Logging;
using OneApp.Strings;

namespace OneApp.Application.Providers
{
    public class ShortcutsProvider
    {
        private const string SetupId = "Setup";
        private const string StandbyId = "Standby";
        private readonly INavigationService _navigationService;
        private readonly IProductManager _productManager;
        private static readonly ILogger Logger = LoggerFactory.CreateLogger("ShortcutsProvider");

        public ShortcutsProvider(INavigationService navigationService, IProductManager productManager)
        {
            _navigationService = navigationService;
            _productManager = productManager;

            // The shortcuts are built here so StartSetup and AllStandby are set as soon as the
            // instance exists.
            CreateShortcuts();
        }

        public Shortcut StartSetup { get; private set; }
        public Shortcut AllStandby { get; private set; }

        private void CreateShortcuts()
        {
            StartSetup = new Shortcut(SetupId,
                FeatureResources.ShortcutStartSetupHeader,
                FeatureResources.ShortcutStartSetupDetails,
                StartSetupAction);

            AllStandby = new Shortcut(StandbyId,
                FeatureResources.ShortcutAllStandby,
                string.Empty,
                StandbyAction,
                ShortcutImage.Standby);
        }

        private void StartSetupAction()
        {
            Logger.Info($"Invoking start setup shortcut");
            _navigationService.NavigateToProductSetupSelector();
        }

        /// <summary>
        /// This runs as async void, so whoever invokes it cannot await its completion.
        /// </summary>
        private async void StandbyAction()
        {
            Logger.Info("Invoking all standby shortcut");
            foreach (var product in _productManager.AllProducts)
            {
                // With the null-conditional read, a null product compares as not false, so only
                // non-null disconnected products are asked to connect.
                if (product?.IsConnected == false)
                {
                    product.ConnectionManager.Connect();
                }
                // IsConnected is read again after Connect, so a product that is still not
                // connected is skipped.
                if (product != null && product.IsConnected)
                {
                   var  entered = product.Power?.EnterAllStandbyAsync();
                    // A null task means Power or its all-standby call gave nothing, so the loop
                    // moves on. The first awaited task breaks the loop, so at most one product is
                    // sent the all-standby command.
                    if (entered != null)
                    {
                        await entered;
                        break;
                    }
                }
            }

            // Products that support standby but not standby-all each receive their own standby
            // request, and Task.WhenAll runs these concurrently.
            var products = _productManager?.AllProducts?.Where(p => p != null && p.IsReachable && p.FeatureCapabilities != null && p.FeatureCapabilities.SupportsStandby && !p.FeatureCapabilities.SupportsStandbyAll);
            if (products != null)
            {
                await Task.WhenAll(products.Select(p => p.Power.EnterStandbyAsync()));
            }
        }
    }
}
