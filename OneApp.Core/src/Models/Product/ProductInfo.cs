/*
 * Holds what the app knows about one product, filled from JSON storage, from network discovery and
 * from the server, and merges these sources. UpdateFromDiscoveredProduct passes non-empty
 * published values through a ChangeSet and calls RegisterForSynchronization when something
 * changed. Merge, the Updatable override, always takes linked products and cloud configuration
 * from the server, and takes the other fields only when the server copy is newer. When the local
 * copy is newer, Merge registers it for synchronization instead. The address comes from the local
 * primary or proxy URL, then the cloud address, then the hostname, and the HTTP URL defaults to
 * port 8080. OnProductUpdated tells listeners when the cloud configuration or the server fields
 * change.
 */
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;
using OneApp.Core.Events;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Models.ProductChange;
using OneApp.Core.Models.Helpers;
using OneApp.Core.Models.Product.Warrenty;
using OneApp.Logging;

namespace OneApp.Core.Models.Product
{
    /// <summary>
    /// Representation of the product information, used by the product client to communicate with the product and the collection of products.
    /// </summary>
    public class ProductInfo : Updatable<ProductInfo>, IProductIdentity, IComparable<ProductInfo>, IComparable
    {
        /// <summary>
        /// One logger shared by every instance; UpdateFromDiscoveredProduct can be given another
        /// logger for its change message.
        /// </summary>
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("ProductInfo");

        /// <summary>
        /// Set only through the IpAddress setter and never serialized, so after loading from JSON
        /// it is empty until an address is assigned again.
        /// </summary>
        [JsonIgnore]
        public string PrimaryUrl { get; private set; } = string.Empty;

        /// <summary>
        /// Receives addresses containing "proxy" from the IpAddress setter. JsonInclude lets JSON
        /// fill it despite the private setter.
        /// </summary>
        [JsonPropertyName("SecondaryUrl")]
        [JsonInclude]
        // ReSharper disable once MemberCanBePrivate.Global - is JsonProperty
        public string SecondaryUrl { get; private set; } = string.Empty;

        /// <summary>
        /// Cloud-reported address; IpAddress falls back to it when the local URL for the current
        /// role is empty.
        /// </summary>
        [JsonPropertyName("CloudIpAddress")]
        [JsonInclude]
        public string CloudIpAddress { get; private set; } = string.Empty;

        [JsonPropertyName("ProductType")] public string ProductType { get; set; } = string.Empty;
        [JsonPropertyName("BleUuid")] public string BleUuid { get; set; } = string.Empty;
        /// <summary>
        /// Starts empty, but the public setter accepts null, which is why GetColorId reads it with
        /// a null-conditional access.
        /// </summary>
        [JsonPropertyName("ColorMap")] public Dictionary<string, string> ColorMap { get; set; } = new();

        [JsonPropertyName("Tags")] public List<string> Tags { get; set; } = new();

        [JsonPropertyName("LinkedProducts")] public List<LinkedProductInfo> LinkedProducts { get; set; } = new();

        public ProductInfo()
        {
        }

        /// <summary>
        /// Sets only the cloud address; PrimaryUrl stays empty, so IpAddress returns this value
        /// until a local address is set.
        /// </summary>
        public ProductInfo(string ipAdress) 
            => CloudIpAddress = ipAdress;

        /// <summary>
        /// Event fired when the product has been updated. Typically used when the product cloud configuration has been updated.
        /// </summary>
        public delegate void ProductUpdated(object sender, ProductInfoEventArgs args);

        public event ProductUpdated OnProductUpdated;

        /// <summary>
        /// The product assigned ID.
        /// To be used as key to identify the product whenever this is known. Otherwise, <see cref="ServiceName"/> can be
        /// used to look up the product.
        /// </summary>
        [JsonIgnore]
        public string Id => Serial;

        [JsonPropertyName("ServiceName")]
        public string ServiceName { get; set; }

        [JsonPropertyName("FriendlyName")]
        public string FriendlyName
        {
            get => _friendlyName;
            set
            {
                _friendlyName = value;
                // Raised on every assignment, even when the value is the same, including the
                // assignments made by Merge.
                OnFriendlyNameUpdated?.Invoke(this, EventArgs.Empty);
            }
        }

        [JsonPropertyName("Serial")]
        public string Serial
        {
            get => _serial;
            // Every assignment goes through PadSerialNumber, JSON deserialization included, so a
            // stored " 1234" reads back as "00001234" and Id follows it.
            set => _serial = PadSerialNumber(value);
        }

        [JsonPropertyName("JabberId")] public string JabberId { get; set; }

        [JsonIgnore]
        public string IpAddress
        {
            // A product holding the Secondary role uses the proxy URL, and any other product uses
            // the primary URL. Either one falls back to CloudIpAddress when it is empty.
            get => IsSecondary && SecondaryUrl != null
                    ? SecondaryUrl.WhenNullOrEmpty(CloudIpAddress)
                    : PrimaryUrl.WhenNullOrEmpty(CloudIpAddress);
            set
            {
                // Routes by content: a value containing "proxy", ignoring case, goes to
                // SecondaryUrl and any other to PrimaryUrl, so reading back can return a different
                // value from the one written.
                if (value.ContainsIgnoreCase("proxy"))
                {
                    SecondaryUrl = value;
                }
                else
                {
                    PrimaryUrl = value;
                }
            }
        }

        [JsonPropertyName("HttpPort")]
        public int? HttpPort
        {
            get => _httpPort;

            set
            {
                // Logs only a real change to a port that was already known, on a product with a
                // name. The first assignment and changes on unnamed products are silent.
                if (_httpPort.HasValue && _httpPort != value && !string.IsNullOrEmpty(FriendlyName))
                {
                    _logger.Info($"New port value: {value} for product {FriendlyName}");
                }

                _httpPort = value;
            }
        }

        [JsonPropertyName("CoapPort")] public int? CoapPort { get; set; }
        [JsonPropertyName("PhysicalAddress")] public string PhysicalAddress { get; set; }
        [JsonPropertyName("TypeNumber")] public string TypeNumber { get; set; }
        [JsonPropertyName("ItemNumber")] public string ItemNumber { get; set; }
        [JsonPropertyName("ProxyLinkType")] public string ProxyLinkType { get; set; }
        [JsonPropertyName("SoftwareVersion")] public string SoftwareVersion { get; set; }
        [JsonPropertyName("PreviousSoftwareVersion")] public string PreviousSoftwareVersion { get; set; }

        [JsonPropertyName("CaseSoftwareVersion")] public string CaseSoftwareVersion { get; set; }
        [JsonPropertyName("IsIxnerenEligible")] public bool? IsIxnerenEligible { get; set; }

        [JsonPropertyName("Relation")] public DeviceRelation Relation { get; set; }

        [JsonPropertyName("BrandProtection")] public BrandProtectionEnum? BrandProtection { get; set; }

        [JsonPropertyName("IsReloved")]
        public bool IsReloved { get; set; }

        //Derived properties

        [JsonIgnore]
        public virtual string LogName => FriendlyName ?? Serial ?? ServiceName ?? IpAddress;

        [JsonIgnore]
        public Uri HttpDeviceUrl
        {
            get
            {
                // Tries the resolved IpAddress first, then Hostname; when both are empty it logs
                // at debug level and returns null.
                var ip = IpAddress;

                // Fallback to Hostname if IpAddress is null or empty
                if (string.IsNullOrEmpty(ip))
                {
                    ip = Hostname;
                    if (string.IsNullOrEmpty(ip))
                    {
                        _logger.Debug(() => $"IpAddress for {LogName} is null or empty");
                        return null;
                    }
                }

                try
                {
                    // UriBuilder parses the host, and the URL is rebuilt from it with HttpPort, or
                    // 8080 when that is unset. The query part is appended unconditionally, so the
                    // result always ends with "?" after the path.
                    var uriBuilder = new UriBuilder(Uri.UriSchemeHttp, ip);
                    // A failed TryCreate leaves uriResult null, which is returned without reaching
                    // the catch. The catch handles exceptions from UriBuilder, such as one raised
                    // for a host it can't parse.
                    Uri.TryCreate(
                        $"{uriBuilder.Scheme}://{uriBuilder.Uri.Host}:{HttpPort.GetValueOrDefault(8080)}{uriBuilder.Path}?{uriBuilder.Query}",
                        UriKind.Absolute, out var uriResult);

                    return uriResult;
                }
                catch (Exception e)
                {
                    _logger.Error(e,
                        $"Could not create URI from '{IpAddress}' & '{HttpPort.GetValueOrDefault(8080)}' for product {LogName}");
                    return null;
                }
            }
        }

        [JsonIgnore] public bool HasJabberId => !string.IsNullOrEmpty(JabberId);

        [JsonPropertyName("HomeViewSortIndex")]
        public int HomeViewSortIndex { get; set; }

        [JsonPropertyName("Hostname")] public string Hostname { get; set; }

        /// <summary>
        /// Is the product the primary of a stereopair?
        /// </summary>
        [JsonIgnore]
        public bool IsPrimary => DeviceCloudConfiguration != null &&
                                 DeviceCloudConfiguration.Role == "Primary";

        /// <summary>
        /// Role strings are compared exactly and case-sensitively, so any other value, or a missing
        /// configuration, means the product is not in a pair.
        /// </summary>
        [JsonIgnore]
        public bool IsSecondary => DeviceCloudConfiguration != null &&
                                   DeviceCloudConfiguration.Role == "Secondary";

        [JsonIgnore]
        public bool IsInPair => IsPrimary || IsSecondary;

        /// <summary>
        /// IsInPair is required, so a channel recorded on an unpaired product is ignored.
        /// </summary>
        [JsonIgnore]
        public bool IsLeftChannel => IsInPair && DeviceCloudConfiguration != null &&
                                     Equals(DeviceCloudConfiguration.Channel, "Left");

        [JsonIgnore]
        public bool IsRightChannel => IsInPair && DeviceCloudConfiguration != null &&
                                      Equals(DeviceCloudConfiguration.Channel, "Right");

        /// <summary>
        /// Reads the same counter that PairingOngoing increases.
        /// </summary>
        [JsonIgnore]
        public bool IsPairingOngoing => _pairingOngoing.IsActive;

        /// <summary>
        /// Reading this property calls IncreaseCounter, so it is hidden from the debugger; each
        /// value read must be disposed for the count to drop again.
        /// </summary>
        [JsonIgnore]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public IDisposable PairingOngoing => _pairingOngoing.IncreaseCounter;

        /// <summary>
        /// Private setter: it changes only through UpdateDeviceCloudConfiguration,
        /// GetDeviceCloudConfigurationOrDefault or JSON.
        /// </summary>
        [JsonPropertyName("DeviceCloudConfiguration")]
        [JsonInclude]
        public DeviceCloudConfiguration DeviceCloudConfiguration { get; private set; }

        [JsonPropertyName("ExtendedWarrantyStatus")]
        public ExtendedWarrantyStatus? ExtendedWarrantyStatus { get; set; }

        [JsonPropertyName("Placement")] public RoomCompensationPlacement Placement { get; set; }

        [JsonPropertyName("HideAtmos")] public bool HideAtmos { get; set; }

        [JsonPropertyName("Key")] public uint Key { get; set; }
        [JsonPropertyName("PreventedByBrandProtection")]
        public bool PreventedByBrandProtection { get; set; }


        public event EventHandler OnFriendlyNameUpdated;
        private readonly ReferenceCounter _pairingOngoing = new();

        private string _friendlyName;
        private int? _httpPort;
        /// <summary>
        /// Starts empty rather than null, so Id is empty on a new instance.
        /// </summary>
        private string _serial = string.Empty;

        public Uri GetAbsoluteHttpUri(string relativeUri)
        {
            // Resolves relativeUri against the device base URL under the standard relative-URI
            // rules.
            var uri = HttpDeviceUrl ?? new Uri("");
            return new Uri(uri, relativeUri);
        }

        /// <summary>
        /// Demo products, recognized by a fixed suffix on PhysicalAddress, are told apart by
        /// ServiceName, and all others by Id, which is the padded serial. GetHashCode chooses its
        /// key by the same test so that the two stay consistent.
        /// </summary>
        public override bool Equals(ProductInfo other)
            => PhysicalAddress?.EndsWith("demo.devices.example", StringComparison.InvariantCultureIgnoreCase) == true
                ? Equals(other, o => Equals(ServiceName, o.ServiceName))
                : Equals(other, o => Equals(Id, o.Id));

        public override int GetHashCode()
            => PhysicalAddress?.EndsWith("demo.devices.example", StringComparison.InvariantCultureIgnoreCase) == true
                ? GetHashCode(ServiceName)
                : GetHashCode(Id);

        /// <summary>
        /// Orders by HomeViewSortIndex; a null argument gives -1, so this instance sorts before
        /// null.
        /// </summary>
        public int CompareTo(ProductInfo? other)
            => other == null
                ? -1
                : HomeViewSortIndex.CompareTo(other.HomeViewSortIndex);

        public override string ToString()
        {
            return LogName;
        }

        /// <summary>
        /// Any argument that is not a ProductInfo, null included, throws ArgumentException.
        /// </summary>
        public int CompareTo(object? obj)
        {
            if (obj is ProductInfo p)
            {
                return CompareTo(p);
            }

            throw new ArgumentException("Object type should be " + nameof(ProductInfo));
        }

        public string ToLongString()
        {
            return
                $"SN: {Serial}, FriendlyName: {FriendlyName}, Ip={IpAddress}, UUID={BleUuid}, Mac: {PhysicalAddress}, JabberId: {JabberId}";
        }

        /// <summary>
        /// Product Type
        /// </summary>
        [Obsolete(
            "This method is obsolete, use ProductTypeFactory.GetByProductInfo(_product.ProductInfo)",
            true)]
        public ProductType GetProductType()
        {
            System.Diagnostics.Debugger.Break();
            return null;
        }

        public void ClearStereoPairState()
        {
            // The configuration is cleared in place when it exists, and listeners are notified
            // even when there is none.
            DeviceCloudConfiguration?.SetClearStereoPairState();
            OnProductUpdated?.Invoke(this, new ProductInfoEventArgs(this));
        }

        public void UpdateDeviceCloudConfiguration(DeviceCloudConfiguration config)
        {
            // Listeners are notified even when config is null or is the same instance.
            DeviceCloudConfiguration = config;
            OnProductUpdated?.Invoke(this, new ProductInfoEventArgs(this));
        }

        public void TriggerProductUpdate()
            => OnProductUpdated?.Invoke(this, new ProductInfoEventArgs(this));

        /// <summary>
        /// Retrieve a valid instance of <see cref="DeviceCloudConfiguration"/>, either the existing instance or a default one
        /// </summary>
        /// <returns>Valid instance of <see cref="DeviceCloudConfiguration"/></returns>
        public DeviceCloudConfiguration GetDeviceCloudConfigurationOrDefault()
            => DeviceCloudConfiguration ??= new DeviceCloudConfiguration();

        public DiscoveredProduct AsDiscovered()
        {
            // IpAddress is the resolved value, not PrimaryUrl, and a null friendly name becomes
            // empty. Hostname, BleUuid and SoftwareVersion are not copied.
            return new DiscoveredProduct
            {
                JabberId = JabberId,
                ServiceName = ServiceName,
                CoapPort = CoapPort,
                HttpPort = HttpPort,
                FriendlyName = FriendlyName ?? string.Empty,
                IpAddress = IpAddress,
                ProductTypeString = ProductType,
                ItemNumber = ItemNumber,
                TypeNumber = TypeNumber,
                ProxyLinkType = ProxyLinkType,
                PhysicalAddress = PhysicalAddress
            };
        }

        /// <summary>
        /// Key=colorPlacement/Index of color placement component
        /// Value=Color combination, example 0001/0002 is left=graphite gold and right=silver
        /// </summary>
        public string GetColorId(string colorPlacement)
            => ColorMap?.TryGetValue(colorPlacement, out var value) == true
                ? value
                : string.Empty;

        public Version ProductSoftwareVersion()
        {
            try
            {
                if (string.IsNullOrEmpty(SoftwareVersion))
                {
                    return new Version(0, 0);
                }

                // Takes the first run of two to four dot-separated numbers anywhere in the string;
                // for example "v2.15.3-beta" gives 2.15.3 and "1.2.3.4.5" gives 1.2.3.4. No match,
                // or a part too large to parse, gives 0.0.
                var regex = new Regex(@"\d+(\.\d+){1,3}");
                var match = regex.Match(SoftwareVersion);

                if (match.Success && Version.TryParse(match.Value, out var version))
                {
                    return version;
                }

                return new Version(0, 0);
            }
            catch (Exception e)
            {
                // Any exception is logged with the raw string and returned as 0.0, so callers
                // never see a parse error.
                _logger.Error("Error while parsing SoftwareVersion: " + e.Message + ", SoftwareVersion: " +
                              SoftwareVersion);
                return new Version(0, 0);
            }
        }

        /// <summary>
        /// Copies what the product published on the network into this info. Empty published values
        /// are skipped, so they never clear a known value; the serial is the identity and is not
        /// copied. Synchronization is registered only when something changed and it is asked for.
        /// </summary>
        public ChangeSet UpdateFromDiscoveredProduct(IDiscoveredProduct discoveredProduct,
            bool registerForSynchronizationOnChanges = true, ILogger logger = null)
        {
            var change = new ChangeSet();
            if (discoveredProduct == null)
            {
                return change;
            }

            // Maps an empty published string to null, which is the value ChangeSet.Set receives
            // when nothing was published.
            static string Published(string value) => string.IsNullOrEmpty(value) ? null : value;

            // Warns only when both the known and the published JabberId are non-empty and they
            // differ; the set that follows still runs.
            if (!string.IsNullOrEmpty(JabberId) && Published(discoveredProduct.JabberId) is { } jabberId && jabberId != JabberId)
            {
                LogWarning($"JabberId changed from {JabberId} to {jabberId}");
            }

            // Each Set gets the field name, a getter, a setter and the published value. IpAddress
            // goes through its routing setter, so a published proxy address lands in SecondaryUrl.
            change.Set(nameof(JabberId), () => JabberId, value => JabberId = value, Published(discoveredProduct.JabberId));
            change.Set(nameof(ServiceName), () => ServiceName, value => ServiceName = value, Published(discoveredProduct.ServiceName));
            change.Set(nameof(FriendlyName), () => FriendlyName, value => FriendlyName = value, Published(discoveredProduct.FriendlyName));
            change.Set(nameof(IpAddress), () => IpAddress, value => IpAddress = value, Published(discoveredProduct.IpAddress));
            change.Set(nameof(Hostname), () => Hostname, value => Hostname = value, Published(discoveredProduct.Hostname));
            change.Set(nameof(PhysicalAddress), () => PhysicalAddress, value => PhysicalAddress = value, Published(discoveredProduct.PhysicalAddress));
            // Ports are nullable ints and are passed as published, with no mapping of empty
            // values.
            change.Set(nameof(HttpPort), () => HttpPort, value => HttpPort = value, discoveredProduct.HttpPort);
            change.Set(nameof(CoapPort), () => CoapPort, value => CoapPort = value, discoveredProduct.CoapPort);
            change.Set(nameof(TypeNumber), () => TypeNumber, value => TypeNumber = value, Published(discoveredProduct.TypeNumber));
            change.Set(nameof(ItemNumber), () => ItemNumber, value => ItemNumber = value, Published(discoveredProduct.ItemNumber));
            change.Set(nameof(SoftwareVersion), () => SoftwareVersion, value => SoftwareVersion = value, Published(discoveredProduct.SoftwareVersion));

            // Logging and synchronization happen only when at least one field changed; the
            // ChangeSet is returned either way.
            if (change.HasChanges)
            {
                (logger ?? _logger).Info($"ProductInfo changed: {change}");

                if (registerForSynchronizationOnChanges)
                {
                    RegisterForSynchronization();
                }
            }

            return change;
        }

        /// <summary>
        /// Joins the family name and the padded serial with a hyphen; for example family "X" and
        /// serial "1234" give "X-00001234".
        /// </summary>
        public string GetFactoryDefaultFriendlyName(ProductType productType)
            => productType.FamilyName + "-" + Serial;

        #region Updatable Overrides

        protected override void Merge(ProductInfo fromServer)
        {
            // Taken from the server whatever the timestamps say, and
            // UpdateDeviceCloudConfiguration raises OnProductUpdated every time.
            LinkedProducts = fromServer.LinkedProducts;
            UpdateDeviceCloudConfiguration(fromServer.DeviceCloudConfiguration);

            // Only strictly newer server data overwrites the remaining fields. On equal timestamps
            // only the cloud-address fallback runs, and nothing is registered for synchronization.
            if (fromServer.LastUpdated > LastUpdated)
            {
                FriendlyName = fromServer.FriendlyName;
                CloudIpAddress = fromServer.CloudIpAddress;
                BleUuid = fromServer.BleUuid;
                PhysicalAddress = fromServer.PhysicalAddress;
                ProductType = fromServer.ProductType;
                FriendlyName = fromServer.FriendlyName;
                HttpPort = fromServer.HttpPort;
                SoftwareVersion = fromServer.SoftwareVersion;
                PreviousSoftwareVersion = fromServer.PreviousSoftwareVersion;
                Relation = fromServer.Relation;
                Tags = fromServer.Tags;
                ExtendedWarrantyStatus = fromServer.ExtendedWarrantyStatus;
                IsReloved = fromServer.IsReloved;
                // On this path listeners get a second notification, after the one from
                // UpdateDeviceCloudConfiguration.
                OnProductUpdated?.Invoke(this, new ProductInfoEventArgs(this));
            }
            else
            {
                // Fallback to cloud IP address if local is missing
                if (string.IsNullOrEmpty(CloudIpAddress) && fromServer.CloudIpAddress != null)
                {
                    CloudIpAddress = fromServer.CloudIpAddress;
                }
            }

            // A local copy newer than the server copy is registered for synchronization.
            if (fromServer.LastUpdated < LastUpdated)
            {
                RegisterForSynchronization();
            }
        }

        #endregion

        /// <summary>
        /// Null and whitespace-only serials are returned untouched. Other serials are trimmed and
        /// left-padded with zeros to eight characters, and longer ones are not cut; for example "
        /// 1234 " becomes "00001234".
        /// </summary>
        private static string PadSerialNumber(string serialNumber) =>
            string.IsNullOrWhiteSpace(serialNumber)
                ? serialNumber
                : serialNumber.Trim().PadLeft(8, '0');

        /// <summary>
        /// Prefixes each warning with the service and friendly names, either of which may be empty.
        /// </summary>
        private void LogWarning(string message)
            => _logger.Warn($"[{ServiceName}-{FriendlyName}] {message}");
    }
}
