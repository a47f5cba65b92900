/*
 * For MozartProduct speakers that match one item number, or that have classics adapter support
 * force-enabled by feature flag, detects whether a classics adapter is connected and, if so,
 * renames its remote item and its content triggers to CD labels. The outcome is written to the
 * IsClassicsAdapterConnected flag of the product's device cloud configuration. A failed rename of
 * the remote item records an error message but does not stop the trigger renaming.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.FeatureFlags;
using OneApp.Core.Models.Product.RemoteControl;
using OneApp.Mozart.Models;
using OneApp.Utilities.Factories;
using OneApp.Utilities.Maintenance;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Setup
{
    public class CheckForClassicsAdapterTask(IAppLoader appLoader, IFeatureFlagManager featureFlagManager) : SetupTask<bool>(appLoader)
    {
        /// <summary>
        /// Number of CD content triggers the adapter must expose; the triggers are numbered 1 to 6.
        /// </summary>
        private const int CDCount = 6;

        private readonly IFeatureFlagManager _featureFlagManager = featureFlagManager;

        protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
        {
            if (parameters.Product is MozartProduct speaker)
            {
                if (speaker.ProductInfo.ItemNumber.Equals("1454530") || _featureFlagManager.ClassicsAdapterSupportForceEnabled(EvaluationContext.WithoutProductContext))
                {
                    // Retrieved up front so each branch below can record whether the adapter is in
                    // use.
                    DeviceCloudConfiguration deviceConfig = parameters.Product.ProductInfo.GetDeviceCloudConfigurationOrDefault();
                    if (await speaker.Sources.IsClassicsAdapterConnectedAsync())
                    {
                        // Remove "Classics Adapter" remote item, place "CD" button here instead
                        RemoteControlConfigureItem remoteItem = (await speaker.RemoteSetup.GetConfigureRemoteItemsAsync()).FirstOrDefault(x => x != null && x.ContentUri == "classicsAdapter" && x.Title != "CD");
                        // Only an item with the classicsAdapter content URI that is not yet titled
                        // CD is renamed, so a rerun after a successful rename finds nothing and
                        // skips this step.
                        if (remoteItem?.Id != null)
                        {
                            if (!await speaker.RemoteSetup.UpdateRemoteItemNameAsync(remoteItem.Id, "CD"))
                            {
                                SetErrorMessage(SetupErrorMessageFactory.WifiErrorMessagesFactory.ConstructLegacyProductNotFoundMessage("Beosystem 9000c", true),
                                    Unfinished.ClassicsAdapter.Text("Something went wrong when setting up Beosystem 9000c."));
                            }
                        }
                        // Rename the CD triggers
                        if ((await speaker.ContentTrigger.GetContentAsync("classicsAdapter://CD/")).Count == CDCount)
                        {
                            for (int i = 1; i <= CDCount; i++)
                            {
                                if (await speaker.ContentTrigger.ModifyContentTriggerAsync("classicsAdapter://CD/" + i, "CD " + i))
                                {
                                    Logger.Info("[Classics Adapter] CD " + i + " renamed successfully");
                                }
                            }
                        }
                        else
                        {
                            // Any other trigger count marks the adapter as not connected and
                            // returns before the success flag below is set.
                            deviceConfig.IsClassicsAdapterConnected = false;
                            Logger.Error("Something went wrong when setting up Beosystem 9000c");
                            return;
                        }

                        // Reached after the triggers are renamed, even if the remote item rename
                        // above failed.
                        deviceConfig.IsClassicsAdapterConnected = true;
                        Logger.Info("Classics Adapter detected");
                    }
                    else
                    {
                        deviceConfig.IsClassicsAdapterConnected = false;
                        Logger.Info("Classics Adapter was not detected");
                    }
                }
            }
        }
    }
}
