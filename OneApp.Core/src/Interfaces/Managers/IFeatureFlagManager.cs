/*
 * Declares the feature-flag queries. Most take an EvaluationContext and return a bool, so one flag
 * can give different answers in different contexts. Four queries also have a parameterless default
 * body that passes EvaluationContext.WithoutProductContext, while the context overloads have no
 * body and each implementer must supply them. Besides the queries, the interface loads flags with
 * a bool result, raises FeatureFlagsUpdated, returns all flags as one string, checks a discovered
 * product and updates a product's software features.
 */
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Models.FeatureFlags;
using System;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Managers
{
    public interface IFeatureFlagManager
    {
        /// <summary>
        /// A non-nullable event, unlike the nullable events of other managers here.
        /// </summary>
        event EventHandler FeatureFlagsUpdated;

        bool PresetsEnabled(EvaluationContext evaluationContext);
        bool EssenceMarkISupported(EvaluationContext evaluationContext);
        bool VideoEngine3ProductsSupported(EvaluationContext evaluationContext);
        bool DranolorToggleSupported(EvaluationContext evaluationContext);
        bool CanRunDiagnostics(EvaluationContext evaluationContext);
        bool ExampleFeatureFlagEnabled(EvaluationContext evaluationContext);
        bool MozartDranoLorEnabled(EvaluationContext evaluationContext);
        bool MozartBetaSoftwareFlagEnabled(EvaluationContext evaluationContext);
        bool HaloWithBlcEnabled(EvaluationContext evaluationContext);

        /// <summary>
        /// Returns the flags as a single string, not as structured data.
        /// </summary>
        string GetFeatureFlagsAsString();
        /// <summary>
        /// Takes an IDiscoveredProduct instead of an EvaluationContext, unlike the boolean queries
        /// around it.
        /// </summary>
        bool CanProductBeDiscoveredExperimentally(IDiscoveredProduct product);
        Task<bool> LoadFeatureFlagsAsync();
        /// <summary>
        /// Returns void, so any result shows only on the product passed in.
        /// </summary>
        void UpdateProductSoftwareFeatures(IProduct product);
        bool RadioMigrationEnabled(EvaluationContext evaluationContext);
        bool CaseUpdateEnabled(EvaluationContext evaluationContext);
        bool HomeGroupEnabled(EvaluationContext evaluationContext);
        bool LocationsEnabled(EvaluationContext evaluationContext);
        bool ShouldShowWeChatCampaign(EvaluationContext evaluationContext);
        bool SpeakerLinkDiagnosticsEnabled(EvaluationContext evaluationContext);
        bool NewProductControlEnabled(EvaluationContext evaluationContext);
        bool SweetSpotBetaEnabled(EvaluationContext evaluationContext);
        bool JukeboxEnabled(EvaluationContext evaluationContext);
        /// <summary>
        /// This is a default interface method: calling it equals calling
        /// JukeboxEnabled(EvaluationContext.WithoutProductContext). It ignores any product, and
        /// implementers may override it. A default member is reached through the interface type, so
        /// a call through a class-typed reference compiles only if the class declares the member.
        /// </summary>
        bool JukeboxEnabled() => JukeboxEnabled(EvaluationContext.WithoutProductContext);
        bool DualSetupEnabled(EvaluationContext evaluationContext);
        bool Text2IxsavexEnabled(EvaluationContext evaluationContext);
        bool NewPermmisionsOverviewEnabled(EvaluationContext evaluationContext);
        bool IAmDeveloperEnabled(EvaluationContext evaluationContext);
        /// <summary>
        /// Same default pattern as JukeboxEnabled(): evaluates without a product context.
        /// </summary>
        bool IAmDeveloperEnabled() => IAmDeveloperEnabled(EvaluationContext.WithoutProductContext);
        bool EnvironmentSwitchEnabled(EvaluationContext evaluationContext);
        bool SendCloudResponseAnalytics(EvaluationContext evaluationContext);
        bool DigitalPowerLinkEnabled(EvaluationContext evaluationContext);
        bool ClassicsAdapterSupportForceEnabled(EvaluationContext evaluationContext);
        /// <summary>
        /// Same default pattern: evaluates without a product context.
        /// </summary>
        bool ClassicsAdapterSupportForceEnabled() => ClassicsAdapterSupportForceEnabled(EvaluationContext.WithoutProductContext);
        bool CombinedMusicSourceEnabled(EvaluationContext evaluationContext);
        /// <summary>
        /// Same default pattern: evaluates without a product context.
        /// </summary>
        bool CombinedMusicSourceEnabled() => CombinedMusicSourceEnabled(EvaluationContext.WithoutProductContext);
        bool CaseAndEarbudSwapTelveroElevenEnabled(EvaluationContext evaluationContext);
        bool SentryAttachSimpleLogEnabled(EvaluationContext evaluationContext);
        bool SentryAttachFullLogEnabled(EvaluationContext evaluationContext);
        bool ZeroDayCheckSkipEnabled(EvaluationContext evaluationContext);
        bool IxnerenEnabled(EvaluationContext evaluationContext);
        bool BackgroundUpdateEnabledDe16(EvaluationContext evaluationContext);
        bool BackgroundUpdateEnabledH100(EvaluationContext evaluationContext);
    }
}
