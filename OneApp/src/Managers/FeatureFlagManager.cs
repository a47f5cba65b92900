/*
 * Keeps the app's feature flag list in a lock-guarded cache and answers per-feature questions by
 * finding a flag by name and letting an EvaluationContext decide it. The cache is read from stored
 * preferences when the manager is built. LoadFeatureFlagsAsync replaces it with the repository's
 * list and saves it back. A SignedOutMessage clears both the cache and the stored copy. After a
 * cloud load, each product that satisfies a flag's product-version and mobile-OS-version local
 * rules gets its SoftwareFeatures rewritten, and the set of product types allowed in experimental
 * discovery is rebuilt from two flags. FeatureFlagsUpdated is raised at the end of each completed
 * load and on sign-out.
 */
namespace OneApp.Managers;

using System.Text.Json.Serialization;
using OneApp.Application.Factories;
using OneApp.Cloud;
using OneApp.Controls.BasePages;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Interfaces.Platform;
using OneApp.Core.Interfaces.Providers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models.FeatureFlags;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.Utilities;

public class FeatureFlagManager : IFeatureFlagManager
{
  /// <summary>
  /// Flag names are compared with FeatureFlag.Name using an invariant, case-insensitive match in
  /// IsFeatureFlagEnabled. A cloud flag named "presets" therefore still answers PresetsFeature.
  /// </summary>
  public const string WeChatCampaign = "OneApp.WeChatCampaign";

  internal const string PresetsFeature = "Presets";
  internal const string EssenceMarkIFeature = "essence-mark-i";
  internal const string VideoEngine3Feature = "ve3-support";
  internal const string DranolorToggleFeature = "dranolor-toggle";
  internal const string RunDiagnosticsFeature = "oneapp-diagnostics";
  internal const string ExampleFeatureFlag = "OneApp.ExampleFeatureFlag";
  internal const string MozartDranolorFeature = "OneApp.MozartDranolor";
  internal const string MozartBetaSoftwareFeature = "OneApp.BetaSoftwareMozart";
  internal const string OneAppHaloBLCFeature = "OneApp.HaloBLC";
  internal const string RadioMigrationFeature = "OneApp.RadioMigration";
  internal const string HomeGroupFeature = "OneApp.HomeGroup";
  internal const string LocationsFeature = "OneApp.Locations";
  internal const string CaseUpdateFeature = "OneApp.CaseUpdate";
  internal const string SpeakerLinkDiagnosticsFeature = "OneApp.SpeakerLinkDiagnostics";
  internal const string NewProductControlFeature = "OneApp.NewProductControl";
  internal const string SweetSpotBetaFeature = "OneApp.SweetSpotBeta";
  internal const string JukeboxFeature = "Cloud.JukeboxAccessToken";
  internal const string DualSetupFeature = "OneApp.DualSetup";
  internal const string Text2IxsavexFeature = "OneApp.Text2IxsavexFeature";
  internal const string PatchNotesFeature = "OneApp.PatchNotes";
  internal const string NewPermmisionsOverviewEnabledFeature = "OneApp.NewPermmisionsOverviewEnabled";
  internal const string IAmDeveloperFeature = "OneApp.IAmDeveloper";
  internal const string EnvironmentSwitchFeature = "OneApp.EnvironmentSwitch";
  internal const string TrackCloudResponseTime = "OneApp.TrackCloudRespTimeInAnalytics";
  internal const string DigitalPowerLinkEnabledFeature = "OneApp.DigitalPowerLinkEnabled";
  internal const string ClassicsAdapterSupportForceEnabledFeature = "OneApp.ForceEnableClassicsAdapterSupport";
  internal const string DratedexTidalPlaybackFeature = "OneApp.DratedexTidalPlayback";
  internal const string CombinedMusicSourceFeature = "OneApp.CombinedMusicSource";
  internal const string TelveroElevenCaseEarbudsSwapFeature = "OneApp.TelveroElevenEnableCaseAndEarbudsSwap";
  internal const string De16ZeroDayUpdateCheckSkip = "OneApp.De16ZeroDayUpdateCheckSkip";
  internal const string IxnerenEnabledFeature = "OneApp.IxnerenEnabled";
  internal const string BackgroundUpdatesEnabledDe16Feature = "OneApp.BackgroundUpdatesEnabledDe16";
  internal const string BackgroundUpdatesEnabledH100Feature = "OneApp.BackgroundUpdatesEnabledH100";

  /// <summary>
  /// Used only to group the two log-attachment flag names under one prefix; the struct has no
  /// instance data.
  /// </summary>
  internal struct Sentry
  {
    internal const string AttachSimpleLog = "OneApp.Sentry.AttachSimpleLog";
    internal const string AttachFullLog = "OneApp.Sentry.AttachFullLog";
  }

  /// <summary>
  /// The preference key used for the serialized FeatureFlagsCache: saved after a cloud load, read
  /// at construction, deleted on sign-out.
  /// </summary>
  internal const string FeatureFlagsKey = "FeatureFlagsKey";

  private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(FeatureFlagManager));
  /// <summary>
  /// These dependencies are resolved on first use. The constructor touches StorageService and
  /// MessengerHub at once, while the repository, device info and product list are resolved only
  /// when a load or an evaluation needs them.
  /// </summary>
  private readonly Lazy<ITinyMessengerHub> _messengerHub;
  private readonly Lazy<IRepository> _repository;
  private readonly Lazy<IStorageService> _storageService;
  private readonly Lazy<IDeviceInfoProvider> _deviceInfoProvider;
  private readonly Lazy<IProductList> _productList;

  /// <summary>
  /// Guards every read and swap of the _cache reference, since loads, sign-out and flag queries can
  /// come from different callers.
  /// </summary>
  private readonly object _lock = new();
  /// <summary>
  /// Null means no flags are known, either because nothing was stored or because the user signed
  /// out. Every flag query then returns false.
  /// </summary>
  private FeatureFlagsCache? _cache;
  /// <summary>
  /// Filled only by UpdateExperimentalProductsSupported, which runs after a load. Until the first
  /// load it stays empty, even when flags were restored from storage.
  /// </summary>
  private readonly List<ProductType> _experimentalProductsSupported = [];

  public FeatureFlagManager(Lazy<ITinyMessengerHub> messengerHub, Lazy<IRepository> repository, Lazy<IStorageService> storageService, Lazy<IDeviceInfoProvider> deviceInfoProvider, Lazy<IProductList> productList)
  {
    _messengerHub = messengerHub;
    _repository = repository;
    _storageService = storageService;
    _deviceInfoProvider = deviceInfoProvider;
    _productList = productList;

    // Stored flags are loaded here so that queries made right after construction get answers
    // before any cloud fetch finishes.
    LoadFlagsFromStorage();

    MessengerHub.Subscribe<SignedOutMessage>(OnSignedOut);
  }

  /// <summary>
  /// The JSON shape persisted under FeatureFlagsKey. The property name is pinned with
  /// JsonPropertyName, so stored data keeps deserializing even if the C# property is renamed.
  /// </summary>
  public class FeatureFlagsCache
  {
    [JsonPropertyName("FeatureFlags")]
    public List<FeatureFlag> FeatureFlags { get; set; } = [];
  }

  public event EventHandler? FeatureFlagsUpdated;

  private IRepository Repository => _repository.Value;

  private ITinyMessengerHub MessengerHub => _messengerHub.Value;

  private IStorageService StorageService => _storageService.Value;

  private IProductList ProductList => _productList.Value;

  /// <summary>
  /// Each public query passes its flag name to IsFeatureFlagEnabled. A flag missing from the cache
  /// yields false rather than an error.
  /// </summary>
  public bool PresetsEnabled(EvaluationContext evaluationContext) => IsFeatureFlagEnabled(PresetsFeature, evaluationContext);

  public bool EssenceMarkISupported(EvaluationContext evaluationContext) => IsFeatureFlagEnabled(EssenceMarkIFeature, evaluationContext);

  public bool VideoEngine3ProductsSupported(EvaluationContext evaluationContext) => IsFeatureFlagEnabled(VideoEngine3Feature, evaluationContext);

  public bool DranolorToggleSupported(EvaluationContext evaluationContext) => IsFeatureFlagEnabled(DranolorToggleFeature, evaluationContext);

  public bool CanRunDiagnostics(EvaluationContext evaluationContext) => IsFeatureFlagEnabled(RunDiagnosticsFeature, evaluationContext);

  public bool ExampleFeatureFlagEnabled(EvaluationContext evaluationContext) => IsFeatureFlagEnabled(ExampleFeatureFlag, evaluationContext);

  public bool MozartDranoLorEnabled(EvaluationContext evaluationContext) => IsFeatureFlagEnabled(MozartDranolorFeature, evaluationContext);

  public bool MozartBetaSoftwareFlagEnabled(EvaluationContext evaluationContext) => IsFeatureFlagEnabled(MozartBetaSoftwareFeature, evaluationContext);

  public bool HaloWithBlcEnabled(EvaluationContext evaluationContext) => IsFeatureFlagEnabled(OneAppHaloBLCFeature, evaluationContext);

  public bool RadioMigrationEnabled(EvaluationContext evaluationContext) => IsFeatureFlagEnabled(RadioMigrationFeature, evaluationContext);

  public bool CaseUpdateEnabled(EvaluationContext evaluationContext) => IsFeatureFlagEnabled(CaseUpdateFeature, evaluationContext);

  public bool HomeGroupEnabled(EvaluationContext evaluationContext) => IsFeatureFlagEnabled(HomeGroupFeature, evaluationContext);

  public bool LocationsEnabled(EvaluationContext evaluationContext) => IsFeatureFlagEnabled(LocationsFeature, evaluationContext);

  public bool ShouldShowWeChatCampaign(EvaluationContext evaluationContext) => IsFeatureFlagEnabled(FeatureFlagManager.WeChatCampaign, evaluationContext);

  public bool SpeakerLinkDiagnosticsEnabled(EvaluationContext evaluationContext) => IsFeatureFlagEnabled(SpeakerLinkDiagnosticsFeature, evaluationContext);

  public bool NewProductControlEnabled(EvaluationContext evaluationContext) => IsFeatureFlagEnabled(NewProductControlFeature, evaluationContext);

  public bool JukeboxEnabled(EvaluationContext evaluationContext) => IsFeatureFlagEnabled(JukeboxFeature, evaluationContext);

  public bool SweetSpotBetaEnabled(EvaluationContext evaluationContext) => IsFeatureFlagEnabled(SweetSpotBetaFeature, evaluationContext);

  public bool DualSetupEnabled(EvaluationContext evaluationContext) => IsFeatureFlagEnabled(DualSetupFeature, evaluationContext);

  public bool Text2IxsavexEnabled(EvaluationContext evaluationContext) => IsFeatureFlagEnabled(Text2IxsavexFeature, evaluationContext);

  public bool NewPermmisionsOverviewEnabled(EvaluationContext evaluationContext) => IsFeatureFlagEnabled(NewPermmisionsOverviewEnabledFeature, evaluationContext);

  public bool EnvironmentSwitchEnabled(EvaluationContext evaluationContext) => IsFeatureFlagEnabled(EnvironmentSwitchFeature, evaluationContext);

  public bool IAmDeveloperEnabled(EvaluationContext evaluationContext) => IsFeatureFlagEnabled(IAmDeveloperFeature, evaluationContext);

  /// <summary>
  /// Evaluates the same flag as SweetSpotBetaEnabled, so the two always return the same value.
  /// </summary>
  public bool SweetSporBetaEnabled(EvaluationContext evaluationContext) { return IsFeatureFlagEnabled(SweetSpotBetaFeature, evaluationContext); }

  public bool SendCloudResponseAnalytics(EvaluationContext evaluationContext) { return IsFeatureFlagEnabled(TrackCloudResponseTime, evaluationContext); }

  public bool DigitalPowerLinkEnabled(EvaluationContext evaluationContext) => IsFeatureFlagEnabled(DigitalPowerLinkEnabledFeature, evaluationContext);

  public bool ClassicsAdapterSupportForceEnabled(EvaluationContext evaluationContext) => IsFeatureFlagEnabled(ClassicsAdapterSupportForceEnabledFeature, evaluationContext);

  public bool CombinedMusicSourceEnabled(EvaluationContext evaluationContext) => IsFeatureFlagEnabled(CombinedMusicSourceFeature, evaluationContext);

  public bool CaseAndEarbudSwapTelveroElevenEnabled(EvaluationContext evaluationContext) => IsFeatureFlagEnabled(TelveroElevenCaseEarbudsSwapFeature, evaluationContext);

  public bool SentryAttachSimpleLogEnabled(EvaluationContext evaluationContext) => IsFeatureFlagEnabled(FeatureFlagManager.Sentry.AttachSimpleLog, evaluationContext);

  public bool SentryAttachFullLogEnabled(EvaluationContext evaluationContext) => IsFeatureFlagEnabled(FeatureFlagManager.Sentry.AttachFullLog, evaluationContext);

  public bool ZeroDayCheckSkipEnabled(EvaluationContext evaluationContext) => IsFeatureFlagEnabled(FeatureFlagManager.De16ZeroDayUpdateCheckSkip, evaluationContext);

  public bool IxnerenEnabled(EvaluationContext evaluationContext) => IsFeatureFlagEnabled(IxnerenEnabledFeature, evaluationContext);

  public bool BackgroundUpdateEnabledDe16(EvaluationContext evaluationContext) => IsFeatureFlagEnabled(BackgroundUpdatesEnabledDe16Feature, evaluationContext);

  public bool BackgroundUpdateEnabledH100(EvaluationContext evaluationContext) => IsFeatureFlagEnabled(BackgroundUpdatesEnabledH100Feature, evaluationContext);

  public string GetFeatureFlagsAsString()
  {
    lock (_lock)
    {
      // Lists every cached flag name, whether or not the flag is enabled for any context. Two
      // flags "A" and "B" give "A, B"; no cache gives an empty string.
      return _cache == null ? string.Empty : string.Join(", ", _cache.FeatureFlags.Select(x => x.Name));
    }
  }

  /// <summary>
  /// Maps the discovered product to its type through ProductTypeFactory and checks membership in
  /// the list rebuilt by the last load. It returns false before any load has run.
  /// </summary>
  public bool CanProductBeDiscoveredExperimentally(IDiscoveredProduct product) => _experimentalProductsSupported.Contains(ProductTypeFactory.GetProductTypeByDiscoveredProduct(product));

  /// <summary>
  /// Refreshes one product from the current cache, using the same rule checks that
  /// UpdateAllProductSoftwareFeatures applies to all products. When a flag qualifies,
  /// SetProductFeatureFlags rewrites all of the product's tracked features, not only the one tied
  /// to that flag. Several qualifying flags simply repeat the same rewrite.
  /// </summary>
  public void UpdateProductSoftwareFeatures(IProduct product)
  {
    if (_cache != null)
    {
      foreach (var featureFlag in _cache.FeatureFlags)
      {
        // Only the first rule of each type is considered. A missing rule gives null, and the
        // ?.Value check below treats that the same as an empty value, so the flag is skipped.
        var productVersionLocalRule = featureFlag.LocalRules.FirstOrDefault(x => x.Type == FeatureFlagLocalRuleType.SUPPORTED_PRODUCT_VERSION);
        var operatingSystemVersionRule = featureFlag.LocalRules.FirstOrDefault(x => x.Type == FeatureFlagLocalRuleType.SUPPORTED_MOBILE_OS_VERSION);
        if (!string.IsNullOrEmpty(productVersionLocalRule?.Value))
        {
          if (!string.IsNullOrEmpty(operatingSystemVersionRule?.Value))
          {
            // The context is built from the product's first type number and its current software
            // version, so the version rule is checked against what the product is running now.
            var evaluationContext = CreateEvaluationContext(product, product.ProductInfo.SoftwareVersion);
            if (evaluationContext.IsLocalRuleSatisfied(productVersionLocalRule) && evaluationContext.IsLocalRuleSatisfied(operatingSystemVersionRule))
            {
              // all supported
              SetProductFeatureFlags(product, evaluationContext);
            }

            // no else - if not all supported, keep existing software features
          }
        }
      }
    }
  }

  public async Task<bool> LoadFeatureFlagsAsync()
  {
    // Reused below to time the experimental product update.
    var startTime = DateTime.UtcNow;
    // The result wrapper carries both the flag list and a success flag. Only the list decides
    // whether the cache changes; only IsSuccess is returned.
    var featureFlags = await Repository.GetFeatureFlagsAsync();
    var featureFlagsFromCloud = featureFlags.Result;
    if (featureFlagsFromCloud != null)
    {
      _logger.Debug(() => $"featureFlagsFromCloud in {DateTime.UtcNow.Subtract(startTime).TotalMilliseconds:0.#}ms");
      // The spread copies the cloud list into a new List, so the cache holds its own list object
      // rather than the one handed to UpdateAllProductSoftwareFeatures.
      var featureFlagsCache = new FeatureFlagsCache
      {
        FeatureFlags = [.. featureFlagsFromCloud],
      };

      lock (_lock)
      {
        _cache = featureFlagsCache;
      }

      // Product capabilities are recalculated from the fresh cloud list after the cache is
      // swapped, because SetProductFeatureFlags reads the flag values through
      // IsFeatureFlagEnabled, which reads the current cache.
      UpdateAllProductSoftwareFeatures(featureFlagsFromCloud);

      // Saved after the product update so that the next construction restores exactly this list.
      // If Result was null, neither the cache nor the stored copy is touched.
      StorageService.SerializeAndSavePreference(FeatureFlagsKey, featureFlagsCache);

      // An empty cloud list is not logged, but it has still replaced the cache and the stored
      // copy, which turns every flag off.
      if (featureFlagsCache.FeatureFlags.Count > 0)
      {
        _logger.Info($"Loaded {featureFlagsCache.FeatureFlags.Count} feature flags");
      }
    }
    else
    {
      _logger.Trace(() => "No flags loaded");
    }

    // startTime is reset so that the second debug line times only the experimental-product
    // rebuild.
    startTime = DateTime.UtcNow;
    // This runs after the cache swap so that its two flag checks see the new list. When the cloud
    // returned nothing, it rebuilds from whatever cache already existed.
    UpdateExperimentalProductsSupported();
    _logger.Debug(() => $"UpdateExperimentalProductsSupported in {DateTime.UtcNow.Subtract(startTime).TotalMilliseconds:0.#}ms");

    FeatureFlagsUpdated?.Invoke(this, EventArgs.Empty);
    // The return value reports the repository call's success, not whether any flags arrived or
    // changed.
    return featureFlags.IsSuccess;
  }

  /// <summary>
  /// Lets tests trigger a full load without going through the public interface method.
  /// </summary>
  internal Task LoadFeatureFlagsForTestAsync() => LoadFeatureFlagsAsync();

  /// <summary>
  /// Applies the per-flag rule checks to every product in ProductList. A product is updated once
  /// for each qualifying flag whose two local rules it satisfies; products that fail the rules keep
  /// their previous SoftwareFeatures.
  /// </summary>
  private void UpdateAllProductSoftwareFeatures(List<FeatureFlag> featureFlags)
  {
    foreach (var featureFlag in featureFlags)
    {
      var productVersionLocalRule = featureFlag.LocalRules.FirstOrDefault(x => x.Type == FeatureFlagLocalRuleType.SUPPORTED_PRODUCT_VERSION);
      var operatingSystemVersionRule = featureFlag.LocalRules.FirstOrDefault(x => x.Type == FeatureFlagLocalRuleType.SUPPORTED_MOBILE_OS_VERSION);
      if (!string.IsNullOrEmpty(productVersionLocalRule?.Value))
      {
        if (!string.IsNullOrEmpty(operatingSystemVersionRule?.Value))
        {
          foreach (var product in ProductList.Products)
          {
            var evaluationContext = CreateEvaluationContext(product, product.ProductInfo.SoftwareVersion);
            if (evaluationContext.IsLocalRuleSatisfied(productVersionLocalRule) && evaluationContext.IsLocalRuleSatisfied(operatingSystemVersionRule))
            {
              SetProductFeatureFlags(product, evaluationContext);
            }

            // no else - if not all supported, keep existing software features
          }
        }
      }
    }
  }

  /// <summary>
  /// Overwrites the product type's SoftwareFeatures: the type number, the parsed software version,
  /// and eight flag results. Each result is evaluated against the current cache with this product's
  /// context.
  /// </summary>
  private void SetProductFeatureFlags(IProduct product, EvaluationContext evaluationContext)
  {
    product.ProductType.SoftwareFeatures.ProductType = product.ProductType.FirstTypeNumber;
    // System.Version requires a dotted numeric string such as "4.1.2" and throws on any other
    // text. That exception would end the product loop and the surrounding load.
    product.ProductType.SoftwareFeatures.SoftwareVersion = new Version(product.ProductInfo.SoftwareVersion);
    product.ProductType.SoftwareFeatures.PresetsEnabled = IsFeatureFlagEnabled(PresetsFeature, evaluationContext);
    product.ProductType.SoftwareFeatures.EssenceMarkISupported = IsFeatureFlagEnabled(EssenceMarkIFeature, evaluationContext);
    product.ProductType.SoftwareFeatures.VideoEngine3ProductsSupported = IsFeatureFlagEnabled(VideoEngine3Feature, evaluationContext);
    product.ProductType.SoftwareFeatures.DranolorToggleSupported = IsFeatureFlagEnabled(DranolorToggleFeature, evaluationContext);
    product.ProductType.SoftwareFeatures.CanRunDiagnostics = IsFeatureFlagEnabled(RunDiagnosticsFeature, evaluationContext);
    product.ProductType.SoftwareFeatures.ExampleFeatureFlagEnabled = IsFeatureFlagEnabled(ExampleFeatureFlag, evaluationContext);
    product.ProductType.SoftwareFeatures.RadioMigrationEnabled = IsFeatureFlagEnabled(RadioMigrationFeature, evaluationContext);
    product.ProductType.SoftwareFeatures.WeChatCampaignEnabled = IsFeatureFlagEnabled(FeatureFlagManager.WeChatCampaign, evaluationContext);
  }

  private bool IsFeatureFlagEnabled(string featureFlagName, EvaluationContext evaluationContext)
  {
    // Device information is injected on every call, so the context carries it before the flag's
    // rules are evaluated.
    evaluationContext.Inject(_deviceInfoProvider.Value);

    FeatureFlag? featureFlag;
    lock (_lock)
    {
      // Only the lookup is done under the lock. When names are duplicated, the first match wins;
      // for example, "ve3-support" and "VE3-Support" in one list resolve to whichever comes first.
      featureFlag = _cache?.FeatureFlags?.FirstOrDefault(ff => string.Equals(ff.Name, featureFlagName, StringComparison.InvariantCultureIgnoreCase));
    }

    // Evaluation runs outside the lock on the flag object already found, so a cache swap happening
    // at the same moment does not affect this call.
    return featureFlag != null && evaluationContext.EvaluateFeatureFlag(featureFlag);
  }

  /// <summary>
  /// Clearing the cache makes every query return false until the next load. Products'
  /// SoftwareFeatures and the experimental-product list keep their last values.
  /// </summary>
  private void OnSignedOut(SignedOutMessage msg)
  {
    lock (_lock)
    {
      _cache = null;
    }

    StorageService.DeletePreference(FeatureFlagsKey);
    FeatureFlagsUpdated?.Invoke(this, EventArgs.Empty);
  }

  private void LoadFlagsFromStorage()
  {
    // The fallback null means a missing preference leaves the cache empty instead of creating an
    // empty FeatureFlagsCache.
    FeatureFlagsCache? cache = StorageService.LoadAndDeserializePreference<FeatureFlagsCache?>(FeatureFlagsKey, null);
    lock (_lock)
    {
      _cache = cache;
    }
  }

  /// <summary>
  /// Rebuilds the list from scratch using flag checks made with
  /// EvaluationContext.WithoutProductContext. A type that is both Mozart-based and Essence Mark One
  /// is added twice, which does not change the result of Contains.
  /// </summary>
  private void UpdateExperimentalProductsSupported()
  {
    _experimentalProductsSupported.Clear();
    if (VideoEngine3ProductsSupported(EvaluationContext.WithoutProductContext))
    {
      _experimentalProductsSupported.AddRange(ProductTypeFactory.GetAll().Where(pt => pt.ProductSoftware == ProductSoftware.MOZART));
    }

    if (EssenceMarkISupported(EvaluationContext.WithoutProductContext))
    {
      _experimentalProductsSupported.AddRange(ProductTypeFactory.GetAll().Where(pt => pt.Capabilities.TypeCapabilities.IsEssenceMarkOne));
    }
  }

  /// <summary>
  /// Both callers pass the product's own software version; the separate version parameter only
  /// allows another version to be checked.
  /// </summary>
  private EvaluationContext CreateEvaluationContext(IProduct product, string version)
  {
    return new EvaluationContext(product.ProductType.FirstTypeNumber, version);
  }
}
