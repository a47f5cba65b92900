/*
 * Keeps stereo pairs of speakers consistent between what each device reports, the locally cached
 * cloud setup and the cloud repository. It also aligns sound settings across a pair and breaks
 * pairs up. CheckSpeakerLinkSetupAsync is the main reconciliation pass: it compares device and
 * cloud data, repairs the cache where the device is clear about its role, and records per-product
 * issues in _issuesDict. HasIntactStereoPair later reads that record. The first pass also
 * subscribes to each primary's speaker-link events, and those events trigger a lighter rescan that
 * can only flag issues.
 */
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Networking.ServiceClients.Airable;
using OneApp.Cloud;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.ProximitySensor;
using OneApp.Core.Models.Product.Sound;
using OneApp.Core.Models.Product.Sound.ToneTouch;
using OneApp.Core.Models.Product.SpeakerLink;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Threading;
using OneApp.Utilities.Extensions;

namespace OneApp.Managers
{
    /// <summary>
    /// Every change to a product's issue flag, and every cleared pair state, ends in a
    /// SpeakersChanged call on that product. Listeners therefore see a single notification per
    /// change, whichever path caused it.
    /// </summary>
    public class SpeakerLinkGroupManager : ISpeakerLinkGroupManager
    {
        /// <summary>
        /// Serials of primaries whose SpeakerLinkSecondariesChanged and
        /// SpeakerLinkAssociationChanged events already have this manager's handlers attached.
        /// Checking this list before subscribing keeps repeated CheckSpeakerLinkSetupAsync runs
        /// from attaching the same handlers twice.
        /// </summary>
        private readonly List<string> _productSpeakerLinkListenerDict = new();
        /// <summary>
        /// Per-product stereo pair health: false means an issue was flagged, true means it was
        /// cleared. A product with no entry is treated as intact. Keys are IProduct instances, so
        /// lookups depend on that type's equality.
        /// </summary>
        private readonly Dictionary<IProduct, bool> _issuesDict = new();
        private readonly Lazy<IProductList> _productList;
        private readonly Lazy<ITinyMessengerHub> _tinyMessengerHub;
        private readonly Lazy<IBonjourDiscovery> _bonjourDiscovery;
        private readonly Lazy<IRepository> _repository;

        /// <summary>
        /// One logger shared by all instances of this manager.
        /// </summary>
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("SpeakerLinkGroupManager");

        /// <summary>
        /// Only stores the Lazy wrappers. Each service is resolved on first access through the
        /// matching private property below, not here.
        /// </summary>
        public SpeakerLinkGroupManager(Lazy<IProductList> productList, Lazy<ITinyMessengerHub> tinyMessengerHub, Lazy<IBonjourDiscovery> bonjourDiscovery, Lazy<IRepository> repository)
        {
            _productList = productList;
            _tinyMessengerHub = tinyMessengerHub;
            _bonjourDiscovery = bonjourDiscovery;
            _repository = repository;
        }

        private IProductList ProductList => _productList.Value;

        private ITinyMessengerHub TinyMessengerHub => _tinyMessengerHub.Value;

        private IBonjourDiscovery BonjourDiscovery => _bonjourDiscovery.Value;

        private IRepository Repository => _repository.Value;

        /// <summary>
        /// Runs in two passes. The first visits reachable primaries, compares their device-reported
        /// secondaries with the cloud cache, and repairs addresses, roles and software versions of
        /// each secondary. The second visits products marked as secondary and clears their pair
        /// state when their primary is gone or no longer primary.
        /// </summary>
        public async Task CheckSpeakerLinkSetupAsync()
        {
            _logger.Debug(() => "Running CheckSpeakerLinkSetupAsync");
            // This is a deferred LINQ query, so the second foreach evaluates it again against the
            // product list and pairing flags as they are at that moment, not as they were at the
            // start.
            var productsThatSupportsMozartStereoPair = ProductList.Products.Where(p => p.ProductType.Capabilities.SetupCapabilities.SupportsMozartStereoPair && !p.ProductInfo.IsPairingOngoing);
            // Validate connectivity
            foreach (var product in productsThatSupportsMozartStereoPair.Where(x => x.IsReachable && x.ProductInfo.IsPrimary))
            {
                // Reading the device's secondaries happens before any comparison, because every
                // later check in this iteration is measured against this live list.
                _logger.Debug(() => "Checking speakerlink status of " + product.FriendlyName);
                var productSpeakerLinkSecondaries = await product.SpeakerLink.GetSpeakerLinkSecondariesAsync();
                // Only products with a serial are subscribed, and only once per serial, as tracked
                // by _productSpeakerLinkListenerDict.
                if (product.ProductInfo?.Serial != null && !_productSpeakerLinkListenerDict.Contains(product.ProductInfo.Serial))
                {
                    _productSpeakerLinkListenerDict.Add(product.ProductInfo.Serial);
                    product.SpeakerLink.SpeakerLinkSecondariesChanged += SpeakerLink_SpeakerLinkSecondariesChanged;
                    product.SpeakerLink.SpeakerLinkAssociationChanged += SpeakerLink_SpeakerLinkAssociationChanged;
                }
                // A missing cloud configuration or secondaries list counts as zero. For example, a
                // device reporting one secondary while the cloud lists none gives 1 != 0, so the
                // product is flagged.
                var numberOfSecondariesInCloud = product.ProductInfo.DeviceCloudConfiguration?.Secondaries?.Count ?? 0;
                if (productSpeakerLinkSecondaries.Count != numberOfSecondariesInCloud)
                {
                    FlagAndLogIssue(product, "CheckSpeakerLinkSetupAsync: Mismatch in number of secondaries for " + product.FriendlyName);
                    // With zero secondaries on the device, the product is only flagged and the
                    // cache is left alone. With one or more, the cache is rebuilt from the device,
                    // but only when the device itself confirms the Primary role. A null role or
                    // any other role leaves the flag in place with no repair.
                    if (productSpeakerLinkSecondaries.Any()) // 0 secondaries are always allowed
                    {
                        var speakerLinkConfig = await product.SpeakerLink.GetSpeakerRoleAsync();
                        if (speakerLinkConfig is { Role: SpeakerLinkRole.Primary })
                        {
                            var deviceCloudConfiguration = ProductInfoExtensions.ToDeviceCloudConfiguration(speakerLinkConfig, product.ProductInfo.DeviceCloudConfiguration, productSpeakerLinkSecondaries.Select(s => s.SerialNumber));
                            product.ProductInfo.UpdateDeviceCloudConfiguration(deviceCloudConfiguration);
                            product.SpeakerLink.SpeakersChanged();
                            _logger.Info("Forcing " + product.FriendlyName + " to be primary");
                        }
                    }
                }
                else
                {
                    // Counts agree, so any earlier flag is cleared. UnFlagIssue raises
                    // SpeakersChanged only if the stored value actually changes.
                    UnFlagIssue(product);
                }

                // NOTE: This is not possible with new pairing/API
                foreach (var secondary in productSpeakerLinkSecondaries)
                {
                    // Secondaries the product list cannot resolve, and those in the middle of
                    // pairing, are skipped. No address, role or version work is done for them.
                    var productSecondary = ProductList.ResolveBySerialNumber(secondary.SerialNumber);
                    if (productSecondary is null || productSecondary.ProductInfo.IsPairingOngoing)
                        continue;

                    // For a secondary already known to be in a pair, IpAddress is set to the base
                    // URL the primary reports, but only when SecondaryUrl differs from it.
                    if (productSecondary.ProductInfo.IsInPair)
                    {
                        if (productSecondary.ProductInfo.SecondaryUrl != secondary.BaseUrl)
                        {
                            productSecondary.ProductInfo.IpAddress = secondary.BaseUrl;
                        }
                    }
                    else
                    {
                        // Here the primary lists this product as its secondary but the cached
                        // cloud data does not. The cache is repaired only when it holds a Left or
                        // Right channel. Any other channel, or no configuration at all, clears the
                        // stereo pair state instead.
                        _logger.Warn($"{nameof(CheckSpeakerLinkSetupAsync)}: Secondary ({secondary.SerialNumber}) not being seen as secondary in the Cloud, but is reported as secondary by the primary ({product.ProductInfo.Serial}).");
                        var productSecondaryChannel = productSecondary.ProductInfo.DeviceCloudConfiguration?.Channel.FromCloud();
                        if (productSecondaryChannel == SpeakerLinkChannel.Left || productSecondaryChannel == SpeakerLinkChannel.Right)
                        {
                            // The channel stored for the secondary is the opposite of the one read
                            // from its cached configuration. The primary serial and the Secondary
                            // role are written alongside it, and the address is set from the
                            // primary's report.
                            var originalChannel = productSecondaryChannel.OtherChannel();
                            var config = productSecondary.ProductInfo.GetDeviceCloudConfigurationOrDefault();
                            config.Channel = originalChannel?.ToCloud();
                            config.Primary = product.ProductInfo.Serial;
                            config.Role = SpeakerLinkRole.Secondary.ToCloud();
                            productSecondary.ProductInfo.UpdateDeviceCloudConfiguration(config);
                            productSecondary.ProductInfo.IpAddress = secondary.BaseUrl;
                            var resSecondaryRole = await productSecondary.SpeakerLink.GetSpeakerRoleAsync();
                            // SpeakersChanged is raised only when the device itself confirms all
                            // three values just written: Secondary role, this primary's serial and
                            // the same channel. If the device disagrees, the rewritten cache stays
                            // as it is and no notification is sent.
                            if (resSecondaryRole is { Role: SpeakerLinkRole.Secondary } && resSecondaryRole.Primary == product.ProductInfo.Serial && resSecondaryRole.Channel == originalChannel)
                            {
                                productSecondary.SpeakerLink.SpeakersChanged();
                                _logger.Info("Forcing " + productSecondary.FriendlyName + " to be secondary for " + product.FriendlyName);
                            }
                        }
                        else
                        {
                            productSecondary.ProductInfo.ClearStereoPairState();
                        }
                    }

                    // The old versions are kept only for the log message below. They are read
                    // before the device queries overwrite the cached values.
                    var productOldSoftwareVersion = product.ProductInfo.SoftwareVersion;
                    var productSecondaryOldSoftwareVersion = productSecondary.ProductInfo.SoftwareVersion;
                    var (primarySwVersion, _) = await product.SoftwareUpdate.GetSimpleSWStatusAsync();
                    var (secondarySwVersion, _) = await productSecondary.SoftwareUpdate.GetSimpleSWStatusAsync();
                    // Versions are reconciled only when both devices return a non-empty version.
                    // The ?.Equals(...) == false tests are true only for an existing cached
                    // version that differs, so a null cached version is left as it is.
                    if (!string.IsNullOrEmpty(primarySwVersion) && !string.IsNullOrEmpty(secondarySwVersion))
                    {
                        if (product.ProductInfo.SoftwareVersion?.Equals(primarySwVersion) == false)
                        {
                            product.ProductInfo.SoftwareVersion = primarySwVersion;
                            product.ProductInfo.RegisterForSynchronization();
                        }
                        if (productSecondary.ProductInfo.SoftwareVersion?.Equals(secondarySwVersion) == false)
                        {
                            productSecondary.ProductInfo.SoftwareVersion = secondarySwVersion;
                            productSecondary.ProductInfo.RegisterForSynchronization();
                        }

                        // A differing pair is logged, and an error message is raised for the side
                        // with the higher version. For example, with a primary on "2.5.1" and a
                        // secondary on "2.4.0", Version(2.4.0) < Version(2.5.1) is true, so the
                        // message names the primary. When the secondary is higher, it names the
                        // secondary.
                        if (product.ProductInfo.SoftwareVersion != null && productSecondary.ProductInfo.SoftwareVersion?.Equals(product.ProductInfo.SoftwareVersion) == false)
                        {
                            _logger.Info($"Product have mismatch" +
                                         $"\nPrimary product {product.ProductInfo.Serial} has sw {product.ProductInfo.SoftwareVersion}, old: {productOldSoftwareVersion}" +
                                         $"\nSecondary product {productSecondary.ProductInfo.Serial} has sw {productSecondary.ProductInfo.SoftwareVersion}, old: {productSecondaryOldSoftwareVersion}"
                            );
                            
                            // Show error message for the product with the newest software version
                            bool isPrimaryHighestVersion = new Version(productSecondary.ProductInfo.SoftwareVersion) < new Version(product.ProductInfo.SoftwareVersion);
                            if (isPrimaryHighestVersion)
                            {
                                ExecuteMismatchErrorMessage(product);
                            }
                            else
                            {
                                ExecuteMismatchErrorMessage(productSecondary);
                            }
                        }
                    }
                }
            }

            // Validate consistency for all productsThatSupportsMozartStereoPair

            foreach (var product in productsThatSupportsMozartStereoPair.Where(x => x.ProductInfo.IsSecondary))
            {
                // The primary serial comes from the cached cloud configuration. When it is
                // missing, the device's own role decides the outcome. Secondary restores the
                // serial into the cache and carries on. Standalone falls through to the clearing
                // step. A null or other role skips the product without changes.
                var primarySerial = product.ProductInfo.DeviceCloudConfiguration.Primary;
                if (primarySerial == null)
                {
                    // Get role from device (restore configuration resilience)
                    var pairRole = await product.SpeakerLink.GetSpeakerRoleAsync();
                    if (pairRole is { Role: SpeakerLinkRole.Secondary })
                    {
                        // Found primary, restore configuration cache
                        primarySerial = pairRole.Primary;
                        // The serial is written into the existing configuration object, and that
                        // object is then passed back through UpdateDeviceCloudConfiguration.
                        product.ProductInfo.DeviceCloudConfiguration.Primary = primarySerial;
                        product.ProductInfo.UpdateDeviceCloudConfiguration(product.ProductInfo.DeviceCloudConfiguration);
                    }
                    else if (pairRole is { Role: SpeakerLinkRole.Standalone })
                    {
                        // Actually standalone, clear to match actual device configuration
                    }
                    else
                    {
                        continue;
                    }
                }

                // A standalone device reaches this point with primarySerial still null and goes
                // straight to clearing.
                if (primarySerial != null)
                {
                    // An unknown primary serial skips the product and keeps its pair state.
                    var primarySpeaker = ProductList.ResolveBySerialNumber(primarySerial);
                    if (primarySpeaker == null)
                        continue;

                    var powerLinkState = await primarySpeaker.SpeakerLink.GetSpeakerRoleAsync();
                    // Only a non-null answer whose role is not Primary leads to clearing. A null
                    // answer, such as from an unreachable primary, matches neither pattern branch
                    // as non-primary and falls into continue, so the pair is kept.
                    if (powerLinkState is { Role: not SpeakerLinkRole.Primary })
                    {
                        // Primary is not primary anymore, clear secondary
                    }
                    else
                    {
                        // Seems that all is unchanged
                        continue;
                    }
                }

                // NOTE: Other situations have been settled for in above if-statements
                product.ProductInfo.ClearStereoPairState();
                // When UnFlagIssue changes nothing, it raises no notification, so SpeakersChanged
                // is raised here. Either way the cleared product notifies once.
                if (!UnFlagIssue(product))
                {
                    product.SpeakerLink.SpeakersChanged();
                }
            }
        }

        /// <summary>
        /// A null product counts as not intact. A product that is not in a pair counts as intact.
        /// Otherwise the result is the value stored by the last flag or unflag, or true if none was
        /// ever stored.
        /// </summary>
        public bool HasIntactStereoPair(IProduct product)
        {
            if (product == null)
            {
                _logger.Debug(() => "HasIntactStereoPair: Product is null");
                return false;
            }

            if (!product.ProductInfo.IsInPair)
                return true;

            if (_issuesDict.TryGetValue(product, out var hasIntact))
            {
                return hasIntact;
            }
            return true;
        }

        /// <summary>
        /// Only Mozart-capable products that have secondaries in the cloud cache, and whose own
        /// address already contains "proxy", are processed. The text before the first "/proxy" is
        /// kept and the secondary's serial is appended. For example, "host/proxy/A" with secondary
        /// serial B gives "host/proxy/B", which becomes that secondary's address.
        /// </summary>
        public void GetProductSpeakerLinkStateFromCloud()
        {
            var products = ProductList.Products.Where(x => x.ProductType.Capabilities.TypeCapabilities.SupportsMozart).ToList();
            foreach (var product in products)
            {
                foreach (var serial in product.ProductInfo.DeviceCloudConfiguration?.Secondaries ?? new List<string>())
                {
                    if (product.IpAddress?.Contains("proxy") == true)
                    {
                        // NOTE: This happens a lot when the app stops and starts syncing from cloud.
                        System.Diagnostics.Debugger.Break();
                        _logger.Warn("ipaddress already contains proxy " + product.IpAddress);
                        try
                        {
                            string[] split = { "/proxy" };
                            // If IpAddress has no "/proxy" segment, Split returns the whole string
                            // as its only element, so First() still has an element to return.
                            // Exceptions from this block are logged and not rethrown.
                            var baseUrl = product.IpAddress.Split(split, StringSplitOptions.None).First();
                            UpdateProductGroupState(serial, baseUrl + "/proxy/" + serial);
                            return;
                        }
                        catch (Exception e)
                        {
                            _logger.Warn($"unable to convert ip {e}");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Connected Mozart primaries, meaning products not marked as secondary, point each
        /// secondary they report at the base URL they report for it. Every product, whether handled
        /// or not, is then registered for synchronization.
        /// </summary>
        public async Task UpdateProductsAsync()
        {
            var products = ProductList.Products;
            foreach (var product in products)
            {
                if (product.IsConnected && product.ProductType.Capabilities.TypeCapabilities.SupportsMozart && !product.ProductInfo.IsSecondary)
                {
                    var pairedSpeakers = await product.SpeakerLink.GetSpeakerLinkSecondariesAsync();
                    foreach (var pairedSpeaker in pairedSpeakers)
                    {
                        UpdateProductGroupState(pairedSpeaker.SerialNumber, pairedSpeaker.BaseUrl);
                    }
                }
                product.ProductInfo.RegisterForSynchronization();
            }
            // A single refresh message is published after the loop, rather than one per product.
            TinyMessengerHub.Publish(new RefreshProductsMessage()); // Hack. We don't want multiple refreshes...
        }

        /// <summary>
        /// Serials the product list cannot resolve are dropped, so the result may be shorter than
        /// the device's list. LastSecondary becomes the last resolved product, or null when none
        /// resolve.
        /// </summary>
        public async Task<List<IProduct>> GetSpeakerLinkSecondariesAsync(IProduct product)
        {
            List<IProduct> secondaries = (await product.SpeakerLink.GetSpeakerLinkSecondariesAsync())
                                        .Select(sp => ProductList.ResolveBySerialNumber(sp.SerialNumber))
                                        .Where(resolvedSecondary => resolvedSecondary != null)
                                        .ToList();
            product.SpeakerLink.LastSecondary = secondaries.LastOrDefault();
            return secondaries;
        }

        public async Task<List<IProduct>> GetSpeakerLinkAssociationsAsync(IProduct product)
        {
            // Works the same way as GetSpeakerLinkSecondariesAsync, but reads the association's
            // Secondaries. The ! only silences the nullable warning and adds no runtime check.
            List<IProduct> secondaries = (await product.SpeakerLink.GetSpeakerLinkAssociationAsync()).Secondaries!
                                         .Select(s => ProductList.ResolveBySerialNumber(s))
                                         .Where(resolvedSecondary => resolvedSecondary != null)
                                         .ToList();
            product.SpeakerLink.LastSecondary = secondaries.LastOrDefault();
            return secondaries;
        }

        /// <summary>
        /// The given product is preferred when it is the side marked Primary. Otherwise the left
        /// speaker is returned if it is Primary, and the right speaker is returned in every other
        /// case. For example, with neither side marked Primary, the right speaker's product is
        /// returned.
        /// </summary>
        public IProduct DeterminePrimaryProduct(IProduct product, SpeakerLinkPairGroupParameter speakerLinkGroup)
        {
            if (product.Equals(speakerLinkGroup.LeftSpeaker.Product) && speakerLinkGroup.LeftSpeaker.SpeakerLinkRole.Role == SpeakerLinkRole.Primary)
            {
                return product;
            }
            if (product.Equals(speakerLinkGroup.RightSpeaker.Product) && speakerLinkGroup.RightSpeaker.SpeakerLinkRole.Role == SpeakerLinkRole.Primary)
            {
                return product;
            }
            if (speakerLinkGroup.LeftSpeaker.SpeakerLinkRole.Role == SpeakerLinkRole.Primary)
            {
                return speakerLinkGroup.LeftSpeaker.Product;
            }
            return speakerLinkGroup.RightSpeaker.Product;
        }

        /// <summary>
        /// When the setup product is the primary, its secondaries come from the device through
        /// GetSpeakerLinkSecondariesAsync. Otherwise the setup product is taken as the only
        /// secondary.
        /// </summary>
        public async Task<List<IProduct>> DetermineSecondarySpeakersAsync(ISetupParameters parameters, IProduct primarySpeaker)
        {
            if (primarySpeaker.Equals(parameters.Product))
            {
                return await GetSpeakerLinkSecondariesAsync(primarySpeaker);
            }
            return new List<IProduct> { parameters.Product };
        }

        /// <summary>
        /// Sound adjustments are read from the primary once and shared by the four aligners that
        /// accept them. The remaining aligners read their own values from the primary. Steps run
        /// one after another, so an exception stops the steps after it.
        /// </summary>
        public async Task AlignAllSettingsAsync(IProduct primarySpeaker, List<IProduct> secondarySpeakers)
        {
            var settings = await primarySpeaker.Sound.GetSoundAdjustmentsAsync();
            await AlignBassSettingsAsync(primarySpeaker, secondarySpeakers, settings);
            await AlignTrebleSettingsAsync(primarySpeaker, secondarySpeakers, settings);
            await AlignLoudnessSettingsAsync(primarySpeaker, secondarySpeakers, settings);
            await AlignFadeInSettingsAsync(primarySpeaker, secondarySpeakers, settings);
            await AlignAmbienceSettingsAsync(primarySpeaker, secondarySpeakers);
            await AlignDirectivitySettingsAsync(primarySpeaker, secondarySpeakers);
            await AlignIxsaVexSettingsAsync(primarySpeaker, secondarySpeakers);
            await AlignProximitySettingsAsync(primarySpeaker, secondarySpeakers);
        }

        /// <summary>
        /// A null settings argument causes a fresh read from the primary. When the primary reports
        /// no Bass, no secondary is changed.
        /// </summary>
        public async Task AlignBassSettingsAsync(IProduct primarySpeaker, List<IProduct> secondarySpeakers, SoundAdjustments settings)
        {
            settings ??= await primarySpeaker.Sound.GetSoundAdjustmentsAsync();
            if (settings.Bass != null)
            {
                foreach (var secondary in secondarySpeakers)
                {
                    await secondary.Sound.SetBassAsync(settings.Bass.Current);
                }
            }
        }

        /// <summary>
        /// Unlike bass, treble is skipped both when Treble is null and when its Current value is
        /// null.
        /// </summary>
        public async Task AlignTrebleSettingsAsync(IProduct primarySpeaker, List<IProduct> secondarySpeakers, SoundAdjustments settings)
        {
            settings ??= await primarySpeaker.Sound.GetSoundAdjustmentsAsync();
            if (settings.Treble?.Current != null)
            {
                foreach (var secondary in secondarySpeakers)
                {
                    await secondary.Sound.SetTrebleAsync(settings.Treble.Current);
                }
            }
        }

        /// <summary>
        /// Every secondary is always written here. A null Loudness value is sent as false.
        /// </summary>
        public async Task AlignLoudnessSettingsAsync(IProduct primarySpeaker, List<IProduct> secondarySpeakers, SoundAdjustments settings)
        {
            settings ??= await primarySpeaker.Sound.GetSoundAdjustmentsAsync();
            foreach (var secondary in secondarySpeakers)
            {
                await secondary.Sound.SetLoudnessAsync(settings.Loudness.HasValue && settings.Loudness.Value);
            }
        }

        /// <summary>
        /// As with loudness, a null FadeIn value is sent as false, and every secondary is written.
        /// </summary>
        public async Task AlignFadeInSettingsAsync(IProduct primarySpeaker, List<IProduct> secondarySpeakers, SoundAdjustments settings)
        {
            settings ??= await primarySpeaker.Sound.GetSoundAdjustmentsAsync();
            foreach (var secondary in secondarySpeakers)
            {
                await secondary.Sound.SetFadeInAsync(settings.FadeIn.HasValue && settings.FadeIn.Value);
            }
        }

        /// <summary>
        /// The primary's directivity value is passed to each secondary exactly as read, without a
        /// null check.
        /// </summary>
        public async Task AlignDirectivitySettingsAsync(IProduct primarySpeaker, List<IProduct> secondarySpeakers)
        {
            var primaryDirectivity = await primarySpeaker.Directivity.GetDirectivityAsync();
            foreach (var secondary in secondarySpeakers)
            {
                await secondary.Directivity.SetDirectivityAsync(primaryDirectivity);
            }
        }

        /// <summary>
        /// The primary's ambience value is copied to each secondary exactly as read.
        /// </summary>
        public async Task AlignAmbienceSettingsAsync(IProduct primarySpeaker, List<IProduct> secondarySpeakers)
        {
            var primaryAmbience = await primarySpeaker.Directivity.GetAmbienceAsync();
            foreach (var secondary in secondarySpeakers)
            {
                await secondary.Directivity.SetAmbienceAsync(primaryAmbience);
            }
        }

        /// <summary>
        /// The same fixed ToneTouchConfiguration is applied to the primary first and then to each
        /// secondary, so all speakers end with identical tone touch values rather than copies of
        /// the primary's old ones.
        /// </summary>
        public async Task AlignIxsaVexSettingsAsync(IProduct primarySpeaker, List<IProduct> secondarySpeakers)
        {
            ToneTouchConfiguration config = new ToneTouchConfiguration(0, 0, 0, true, string.Empty, "");
            await primarySpeaker.ToneTouch.ChangeToneTouchAsync(config);
            foreach (var secondary in secondarySpeakers)
            {
                await secondary.ToneTouch.ChangeToneTouchAsync(config);
            }
        }

        /// <summary>
        /// The primary's proximity sensor state is read once and written unchanged to each
        /// secondary.
        /// </summary>
        public async Task AlignProximitySettingsAsync(IProduct primarySpeaker, List<IProduct> secondarySpeakers)
        {

            var primaryProductProximitySensorState = await primarySpeaker.Proximity.GetProximitySensorAsync();
            foreach (var secondary in secondarySpeakers)
            {
                await secondary.Proximity.SetProximitySensorAsync(primaryProductProximitySensorState);
            }
        }

        /// <summary>
        /// Returns false at once for a null primary. The break path depends on the inputs and the
        /// device.
        /// </summary>
        public async Task<bool> BreakPairAsync(IProduct primarySpeaker, IProduct? secondarySpeaker, bool forceDigitalPowerLink)
        {
            // Guard check
            if (primarySpeaker == null)
            {
                _logger.Debug(() => "Primary speaker is null, should NOT happen");
                return false;
            }


            // Use digital powerlink to break pair
            var useDigitalPowerLink = forceDigitalPowerLink
                || await primarySpeaker.SpeakerLink.IsSpeakerUsingDigitalPowerLinkAsync();
            // When forceDigitalPowerLink is true, the || short-circuits and the device is not
            // asked whether it uses digital power link. If neither applies and no secondary is
            // given, only the primary's pairing mode is broken. Otherwise the older sequence that
            // breaks both speakers is used.
            if (useDigitalPowerLink)
            {
                return await BreakStereoPairUsingDigitalPowerLinkAsync(primarySpeaker, secondarySpeaker);
            }

            // NOTE: This behaviour has changed on new pairing/API
            if (secondarySpeaker == null)
            {
                return await primarySpeaker.SpeakerLink.BreakPairingModeAsync();
            }

            // Use old API to break pair
            return await BreakStereoPairUsingOldApiAsync(primarySpeaker, secondarySpeaker);
        }

        /// <summary>
        /// The local cache is updated before the repository call. The returned task is the
        /// repository's result, so a false result can leave the cache ahead of the cloud.
        /// </summary>
        public Task<bool> SetStereoPairForProductAsync(IProduct product, SpeakerLinkPairRole role, string secondarySpeaker)
        {
            var deviceCloudConfiguration = product.ProductInfo.DeviceCloudConfiguration;
            var newDeviceCloudConfiguration = ProductInfoExtensions.ToDeviceCloudConfiguration(role, deviceCloudConfiguration, secondarySpeaker.ToEnumerable());
            product.ProductInfo.UpdateDeviceCloudConfiguration(newDeviceCloudConfiguration);
            return Repository.UpdateDeviceSetupAsync(product.ProductInfo.Serial, newDeviceCloudConfiguration);
        }

        /// <summary>
        /// The channel is set on the object returned by Clone, not on the cached configuration,
        /// before it is stored locally and in the repository.
        /// </summary>
        public Task<bool> SetStereoPairChannelForProductAsync(IProduct product, SpeakerLinkChannel channel)
        {
            var deviceCloudConfiguration = product.ProductInfo.GetDeviceCloudConfigurationOrDefault().Clone();
            deviceCloudConfiguration.Channel = channel.ToCloud();
            product.ProductInfo.UpdateDeviceCloudConfiguration(deviceCloudConfiguration);
            return Repository.UpdateDeviceSetupAsync(product.ProductInfo.Serial, deviceCloudConfiguration);
        }

        /// <summary>
        /// Without a cached configuration, nothing is stored and the method returns false without
        /// calling the repository.
        /// </summary>
        public Task<bool> ResetStereoPairStateForProductAsync(IProduct product)
        {
            var deviceCloudConfiguration = product.ProductInfo.DeviceCloudConfiguration;
            if (deviceCloudConfiguration != null)
            {
                var newDeviceCloudConfiguration = deviceCloudConfiguration.Clone();
                newDeviceCloudConfiguration.SetClearStereoPairState();
                product.ProductInfo.UpdateDeviceCloudConfiguration(newDeviceCloudConfiguration);
                return Repository.UpdateDeviceSetupAsync(product.ProductInfo.Serial, newDeviceCloudConfiguration);
            }
            return Task.FromResult(false);
        }

        private async Task<bool> BreakStereoPairUsingOldApiAsync(IProduct primarySpeaker, IProduct secondarySpeaker)
        {
            // tcsBreakPair finishes with true when the primary's secondaries-changed event no
            // longer lists the secondary, or with false when the 30-second timeout fires.
            // Whichever TrySetResult comes first wins.
            var tcsBreakPair = new TaskCompletionSource<bool>();

            // Setup cancellation when breaking pair takes too long
            using var ctsTimeout = new CancellationTokenSource(TimeSpan.FromSeconds(30));

            // Temporarily disable proxy communication
            using var primaryPairingOngoing = primarySpeaker.ProductInfo.PairingOngoing;
            // Both PairingOngoing values are held for the whole method by using declarations, so
            // they are disposed on every return path, including early failures.
            using var secondaryPairingOngoing = secondarySpeaker.ProductInfo.PairingOngoing;

            // Get original state for restore
            var isSecondaryRemoved = false;
            var secondarySpeakerNameBeforeSeparating = secondarySpeaker.ProductInfo.FriendlyName;

            // The secondary's role is read first, because its channel and primary are needed later
            // to undo a failed break.
            var secondaryRole = await secondarySpeaker.SpeakerLink.GetSpeakerRoleAsync();
            if (secondaryRole == null)
            {
                // An unreachable secondary that the cache does not consider paired cannot be
                // handled, so the method fails.
                if (!secondarySpeaker.ProductInfo.IsInPair)
                {
                    _logger.Error("Cannot reach secondary speaker: " + secondarySpeaker.ProductInfo.Serial + " - " + secondarySpeaker.ProductInfo.IpAddress);
                    return false;
                }

                // Retry with cleared stereo pair state, restore it if the secondary is still unreachable
                var oldDeviceCloudConfiguration = secondarySpeaker.ProductInfo.DeviceCloudConfiguration;
                // One retry is made after clearing the cached pair state. If the secondary is
                // still unreachable, the old configuration is put back and the method fails. If
                // the retry succeeds, the completion source is set to true in advance, so the
                // later wait returns at once.
                secondarySpeaker.ProductInfo.ClearStereoPairState();
                secondaryRole = await secondarySpeaker.SpeakerLink.GetSpeakerRoleAsync();
                if (secondaryRole == null)
                {
                    secondarySpeaker.ProductInfo.UpdateDeviceCloudConfiguration(oldDeviceCloudConfiguration);
                    _logger.Error("Cannot reach secondary speaker: " + secondarySpeaker.ProductInfo.Serial + " - " + secondarySpeaker.ProductInfo.IpAddress);
                    return false;
                }
                tcsBreakPair.TrySetResult(true);
            }

            // Sometimes secondary can both break with digital powerlink or by this. Use cancellation to cancel/unlock.
            using CancellationTokenRegistration ctr = ctsTimeout.Token.Register(() => tcsBreakPair.TrySetResult(false));
            // The handler is attached before the break request so that a change event raised
            // during the request is not missed. The finally block always detaches it, even when a
            // call throws.
            try
            {
                primarySpeaker.SpeakerLink.SpeakerLinkSecondariesChanged += OnSecondariesChange;

                // The secondary is renamed to its factory default name before separation, and the
                // saved name is restored on each failure path that follows.
                await secondarySpeaker.DeviceInfo.SetFriendlyNameAsync(
                    secondarySpeaker.ProductInfo.GetFactoryDefaultFriendlyName(secondarySpeaker.ProductType)!
                );
                // The wait happens only when the break request succeeds. If it fails,
                // isSecondaryRemoved stays false and the guard below runs.
                if (await secondarySpeaker.SpeakerLink.BreakPairingModeAsync())
                {
                    isSecondaryRemoved = await tcsBreakPair.Task;
                }
            }
            finally
            {
                primarySpeaker.SpeakerLink.SpeakerLinkSecondariesChanged -= OnSecondariesChange;
            }

            if (!isSecondaryRemoved)
            {
                // Guard (Deprecated API)
                var secondaries = await primarySpeaker.SpeakerLink.GetSpeakerLinkSecondariesAsync();
                // The break is treated as failed only if the primary still lists the secondary. In
                // that case the primary is reset with the channel opposite the secondary's, the
                // old name is restored and false is returned. If the secondary is absent, the
                // method continues even without the event.
                if (secondaries.FindByProduct(secondarySpeaker) != null)
                {
                    await primarySpeaker.SpeakerLink.SetPrimarySpeakerAsync(secondaryRole.Channel.OtherChannel());
                    _logger.Error("Failed to break up secondary (" + secondarySpeaker.ProductInfo.Serial + ")");
                    await secondarySpeaker.DeviceInfo.SetFriendlyNameAsync(secondarySpeakerNameBeforeSeparating);
                    return false;
                }
            }

            // A fixed two-second pause is made between separating the secondary and breaking the
            // primary.
            await Task.Delay(TimeSpan.FromSeconds(2));

            // Break primary
            if (!await primarySpeaker.SpeakerLink.BreakPairingModeAsync())
            {
                // If the primary will not leave pairing mode, the secondary is re-attached using
                // its recorded primary serial, or the primary's serial if none was recorded, and
                // its original channel. The name is restored only if re-attaching succeeds. The
                // result is false either way.
                _logger.Error($"Failed to break up primary ({primarySpeaker.ProductInfo.Serial}). Attempt to restore secondary ({secondarySpeaker.ProductInfo.Serial})");
                if (await secondarySpeaker.SpeakerLink.SetSecondarySpeakerForAsync(secondaryRole.Primary ?? primarySpeaker.ProductInfo.Serial, secondaryRole.Channel))
                {
                    await secondarySpeaker.DeviceInfo.SetFriendlyNameAsync(secondarySpeakerNameBeforeSeparating);
                    _logger.Info("Secondary successfull restored (" + secondarySpeaker.ProductInfo.Serial + ")");
                }
                return false;
            }

            // Clear stereopair state
            foreach (var product in new[] { primarySpeaker, secondarySpeaker })
            {
                // ClearAndUnflag clears the pair state and ensures one change notification for
                // each product. Bonjour discovery is then restarted so that both speakers can be
                // found again as separate devices.
                ClearAndUnflag(product);
            }
            _logger.Info("The pair was successfully broken up");
            BonjourDiscovery.RestartForDiscovery();
            // Cannot carry out a setup of product here, because it already jumps back to pick setup type page - this method does not break up a pair - it is generic
            return true;

            // This local function captures tcsBreakPair and secondarySpeaker. It finishes the wait
            // only when a reported list lacks the secondary, so change events that still list it
            // are ignored.
            void OnSecondariesChange(object? s, List<SpeakerLinkSecondary> e)
            {
                if (e.FindByProduct(secondarySpeaker) == null)
                {
                    tcsBreakPair.TrySetResult(true);
                }
            }
        }

        /// <summary>
        /// Only the primary's association call performs the break. The secondary may be null, and
        /// every step that touches it is guarded.
        /// </summary>
        private async Task<bool> BreakStereoPairUsingDigitalPowerLinkAsync(IProduct primarySpeaker, IProduct? secondarySpeaker)
        {
            // Temporarily disable proxy communication
            using var primaryPairingOngoing = primarySpeaker.ProductInfo?.PairingOngoing;
            // A using declaration on a null value is allowed in C# and disposes nothing, so a null
            // secondary needs no special case here.
            using var secondaryPairingOngoing = secondarySpeaker?.ProductInfo?.PairingOngoing;

            // Set original
            var secondarySpeakerNameBeforeSeparating = secondarySpeaker?.ProductInfo?.FriendlyName;

            // Set factory name
            if (secondarySpeaker?.DeviceInfo is not null && secondarySpeaker.ProductInfo is not null && secondarySpeaker.ProductType is not null)
            {
                // The factory name is applied only when the secondary, its DeviceInfo, ProductInfo
                // and ProductType are all present.
                await secondarySpeaker.DeviceInfo.SetFriendlyNameAsync(secondarySpeaker.ProductInfo.GetFactoryDefaultFriendlyName(secondarySpeaker.ProductType)!);
            }

            // Set speakerlink association to standalone aka break up stereo pair
            if (!await primarySpeaker.SpeakerLink.SetSpeakerLinkAssociationStandAloneAsync())
            {
                // Guard. Reset original if we failed
                if (secondarySpeaker?.DeviceInfo is not null && secondarySpeakerNameBeforeSeparating is not null)
                {
                    // The name is restored only when one was captured before the rename.
                    await secondarySpeaker.DeviceInfo.SetFriendlyNameAsync(secondarySpeakerNameBeforeSeparating);
                }
                return false;
            }

            // Clear stereo pair state on both products
            foreach (var product in new[] { primarySpeaker, secondarySpeaker })
            {
                // A null secondary in this array is handled inside ClearAndUnflag, which logs it
                // and returns.
                ClearAndUnflag(product);
            }
            _logger.Info("The pair was successfully broken up");
            BonjourDiscovery.RestartForDiscovery();
            // Cannot carry out a setup of product here, because it already jumps back to pick setup type page - this method does not break up a pair - it is generic
            return true;
        }

        /// <summary>
        /// The product is found by serial in a snapshot of the list. Its address is replaced, a
        /// ping is started without waiting for it, and listeners are notified. An unknown serial
        /// only logs a warning.
        /// </summary>
        private void UpdateProductGroupState(string serial, string baseUrl)
        {
            _logger.Info("Speakerlink update product group state serial " + serial);
            var products = ProductList.Products.ToList();
            var secondary = products.FirstOrDefault(x => x.ProductInfo.Serial == serial);
            if (secondary != null)
            {
                secondary.ProductInfo.IpAddress = baseUrl;
                BackgroundTask.RunNonBlocking(secondary.ConnectionManager.PingAsync());
                secondary.SpeakerLink.SpeakersChanged();
            }
            else
            {
                _logger.Warn("Unable to update product group visibility");
            }
        }

        /// <summary>
        /// The event arguments are ignored. Any change starts a full rescan of all products in the
        /// background.
        /// </summary>
        private void SpeakerLink_SpeakerLinkSecondariesChanged(object? sender, List<SpeakerLinkSecondary> e)
        {
            BackgroundTask.RunNonBlocking(UpdateSpeakerLinkAfterEventAsync());
        }

        /// <summary>
        /// Association changes start the same background rescan as secondaries changes.
        /// </summary>
        private void SpeakerLink_SpeakerLinkAssociationChanged(object? sender, List<SpeakerLinkSecondary> e)
        {
            BackgroundTask.RunNonBlocking(UpdateSpeakerLinkAfterEventAsync());
        }

        /// <summary>
        /// Every connected stereo-pair-capable product not currently pairing is rescanned, not only
        /// the one that raised the event. This path can only flag a count mismatch. Clearing a flag
        /// is left to CheckSpeakerLinkSetupAsync.
        /// </summary>
        private async Task UpdateSpeakerLinkAfterEventAsync()
        {
            var products = ProductList.Products.Where(x => x.ProductType.Capabilities.SetupCapabilities.SupportsMozartStereoPair && x.IsConnected && !x.ProductInfo.IsPairingOngoing);
            foreach (var product in products)
            {
                _logger.Info("UpdateSpeakerLinkAfterEventAsync: " + product.FriendlyName);

                var oldSecondaries = product.ProductInfo.DeviceCloudConfiguration?.Secondaries ?? new List<string>();
                var currentSecondaries = await product.SpeakerLink.GetSpeakerLinkSecondariesAsync();

                // A missing cached list counts as empty. For example, two reported secondaries
                // against an empty cache gives 2 != 0, which flags the product.
                if (currentSecondaries.Count != oldSecondaries.Count)
                {
                    FlagAndLogIssue(product, "UpdateSpeakerLinkAfterEventAsync: Mismatch in number of secondaries");
                }
            }
        }

        private void ExecuteMismatchErrorMessage(IProduct product)
        {
            // The message carries the formatted error label for the product's friendly name and
            // its JabberId.
            TinyMessengerHub.Publish(new StereoPairErrorMessage(FeatureResources.SpeakerLinkErrorLabel.SafeFormat(product.ProductInfo.FriendlyName), product.ProductInfo.JabberId));
        }

        /// <summary>
        /// The product is marked as not intact. The return value is true only when the stored flag
        /// changed.
        /// </summary>
        private bool FlagAndLogIssue(IProduct product, string message)
        {
            _logger.Warn(message);
            return UpdateDictionary(product, false);
        }

        private bool UnFlagIssue(IProduct product)
        {
            return UpdateDictionary(product, true);
        }

        /// <summary>
        /// Stores value for product and raises SpeakersChanged, but only when the value is new or
        /// different. In that case it returns true. An unchanged value returns false without
        /// notifying, and callers use that result to decide whether to notify themselves.
        /// </summary>
        private bool UpdateDictionary(IProduct product, bool value)
        {
            if (product == null)
            {
                _logger.Warn("UpdateDictionary: Product is null");
                return false;
            }

            if (_issuesDict.TryGetValue(product, out var hasIntact))
            {
                if (hasIntact == value)
                {
                    return false;
                }
            }
            _issuesDict[product] = value;
            product.SpeakerLink.SpeakersChanged();
            return true;
        }

        /// <summary>
        /// After the pair state is cleared, SpeakersChanged is raised exactly once. UnFlagIssue
        /// raises it when the flag changes, and this method raises it otherwise.
        /// </summary>
        private void ClearAndUnflag(IProduct product)
        {
            if (product == null)
            {
                _logger.Debug(() => "ClearAndUnflag: Product is null");
                return;
            }

            product.ProductInfo?.ClearStereoPairState();
            if (!UnFlagIssue(product))
            {
                product.SpeakerLink.SpeakersChanged();
            }
        }
    }
}
