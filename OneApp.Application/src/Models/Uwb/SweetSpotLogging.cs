/*
 * Records a UWB sweet-spot session as text log lines and uploads them as a JSON document.
 * Construction resolves services, turns off timestamps and starts the log. Starting reads an
 * optional settings file, writes device, build and per-product side lines, and subscribes to each
 * product's distance and direction events, plus the accelerometer on a real device. StopLogAsync
 * undoes these subscriptions. FlushLogAsync first resolves a user id, which GetUriPath puts into
 * the upload path. GetUriPath, GetHttpContent and CreateHttpClient override the base upload
 * logger's hooks for the target address, body and client.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Numerics;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using OneApp.Application.Services;
using OneApp.Cloud;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Providers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Product.Uwb;
using OneApp.Logging;

namespace OneApp.Application.Models.Uwb
{
    public class SweetSpotLogging : DisposableUploadLogger
    {
        /// <summary>
        /// Keys are written as the field after the source field ('Phone' or a product serial).
        /// GetHttpContent finds lines by the key wrapped in Seperator, so the keys must not appear
        /// elsewhere between separators.
        /// </summary>
        public const string BuildKey = "BUILD";
        public const string DeviceKey = "DEVICE";
        public const string SideKey = "SIDE";
        public const string TimeoutKey = "TIMEOUT";
        public const string LingerKey = "LINGER";
        public const string LimitsKey = "LIMITS";
        public const string SweetSpotKey = "SWEETSPOT";
        public const string ErrorKey = "ERROR";
        public const string SuccessKey = "SUCCESS";
        public const string DistanceKey = "DIS";
        public const string DirectionKey = "DIR";
        public const string AccelerometerKey = "ACC";
        /// <summary>
        /// Given to the base constructor, then replaced in the upload path by the resolved user id
        /// in GetUriPath.
        /// </summary>
        private const string UserIdPlaceholder = "__userid__";
        private readonly IList<IProduct> _products;
        private readonly IRepository _repository;
        private readonly IDeviceInfoProvider _deviceInfoProvider;
        private readonly IAppEssentialsService _appEssentialsService;
        private readonly IDeviceService _deviceService;
        private IDisposable _accelerometerMonitor;
        private string _userId;

        /// <summary>
        /// These delay and timeout values change only in LoadLogSettings. SweetSpotTimeout stays
        /// null unless the settings file sets it.
        /// </summary>
        public TimeSpan PreDelay { get; private set; } = TimeSpan.Zero;
        public TimeSpan PostDelay { get; private set; } = TimeSpan.Zero;
        public TimeSpan? Linger { get; private set; } = TimeSpan.Zero;
        public TimeSpan? SweetSpotTimeout { get; private set; }

        public SweetSpotLogging(params IProduct[] products) : base("https://sweetspot-logs.example/fluid-sweet-spot-data", UserIdPlaceholder, "json")
        {
            // OfType drops null entries from the params array; a null array itself throws
            // ArgumentNullException.
            _products = products.OfType<IProduct>().ToList();
            _repository = ServiceHelper.GetService<IRepository>();
            _deviceInfoProvider = ServiceHelper.GetService<IDeviceInfoProvider>();
            _appEssentialsService = ServiceHelper.GetService<IAppEssentialsService>();
            _deviceService = ServiceHelper.GetService<IDeviceService>();
            // Set before StartLog so it already applies to the first lines written.
            IncludeTimeStamp = false;
            // StartLog is virtual and runs inside this constructor, so an override in a derived
            // class runs before that class's own constructor body.
            StartLog();
        }

        /// <summary>
        /// Lines written without a product get 'Phone' as their first field.
        /// </summary>
        public override void WriteLog(params string[] value) => base.WriteLog(value.Prepend("Phone").ToArray());

        /// <summary>
        /// Product lines get the serial as their first field, so ProductInfo must be non-null here.
        /// </summary>
        public virtual void WriteLog(IProduct product, params string[] value) => base.WriteLog(value.Prepend(product.ProductInfo.Serial).ToArray());

        protected virtual void StartLog()
        {
            LoadLogSettings();

            WriteLog(DeviceKey, $"{_deviceInfoProvider.Manufacturer} {_deviceInfoProvider.GetDeviceInfoAsString()} {_deviceInfoProvider.OS} ({_deviceInfoProvider.OSVersion})");
            WriteLog(BuildKey, _deviceInfoProvider.BuildVersionNumber + " (" + _deviceInfoProvider.Release + ")");
            foreach (var product in _products)
            {
                // GetHttpContent picks the left and right lines as those ending in Seperator plus
                // 'Left' or 'Right', and reports their second field.
                WriteLog(product, SideKey, product.ProductInfo?.DeviceCloudConfiguration?.Channel ?? "Unknown");
                product.Uwb.DistanceChanged += DistanceChanged;
                product.Uwb.DirectionChanged += DirectionChanged;
            }

            // On other devices no accelerometer lines are written and _accelerometerMonitor stays
            // null.
            if (_deviceService.IsRealDevice)
            {
                _accelerometerMonitor = _appEssentialsService.MonitorAccelerometer(AccelerometerCallbackMethod);
            }
        }

        protected override Task StopLogAsync()
        {
            // A using block on a null resource skips Dispose, so stopping works whether or not the
            // accelerometer was monitored.
            using (_accelerometerMonitor)
            {
                _accelerometerMonitor = null;
            }
            // Handlers are detached before the base stop, so no new distance or direction lines
            // arrive during it.
            foreach (var product in _products)
            {
                product.Uwb.DistanceChanged -= DistanceChanged;
                product.Uwb.DirectionChanged -= DirectionChanged;
            }
            return base.StopLogAsync();
        }

        protected override async Task FlushLogAsync()
        {
            // The id is resolved once per instance, on the first flush.
            if (string.IsNullOrEmpty(_userId))
            {
                var user = await _repository.GetUserAsync();
                // Without a user, the product serials are sorted and joined with '_', so the same
                // products give the same id in any order. Example: serials B2 and A1 give 'A1_B2'.
                _userId = user?.Id ?? string.Join("_", _products.Select(p => p.ProductInfo.Serial).OrderBy(s => s));
            }
            await base.FlushLogAsync();
        }

        protected override Uri GetUriPath()
        {
            Unfinished.SweetSpot.TODO("APP-4221: Magic authentication provided by CLOUD team. See JIRA issue for how to fetch log");
            // Any query on the base path is replaced with this fixed query string.
            UriBuilder uriBuilder = new UriBuilder(base.GetUriPath())
            {
                Query = "sv=2023-01-03&st=2024-08-16T07%3A17%3A02Z&se=2025-08-17T07%3A17%3A00Z&sr=c&sp=acw&sig=SAS_SIGNATURE_PLACEHOLDER"
            };
            // _userId is filled in by FlushLogAsync, so the path is only complete once a flush has
            // resolved it.
            uriBuilder.Path = uriBuilder.Path.Replace(UserIdPlaceholder, _userId);
            return uriBuilder.Uri;
        }

        /// <summary>
        /// Builds one JSON object from LogLines. Single-value fields come from the first matching
        /// line and take its first, second or last field; a field with no matching line becomes
        /// JSON null. The distance, direction and accelerometer entries hold whole matching lines,
        /// and 'raw' holds every line.
        /// </summary>
        protected override HttpContent GetHttpContent()
        {
            var logLines = LogLines.ToList();
            var firstLog = logLines.FirstOrDefault();
            var lastLog = logLines.LastOrDefault();
            var deviceLog = logLines.FirstOrDefault(l => l.Contains(Seperator + DeviceKey + Seperator));
            var buildLog = logLines.FirstOrDefault(l => l.Contains(Seperator + BuildKey + Seperator));
            var leftLog = logLines.FirstOrDefault(l => l.EndsWith(Seperator + "Left"));
            var rightLog = logLines.FirstOrDefault(l => l.EndsWith(Seperator + "Right"));
            var timeoutLog = logLines.FirstOrDefault(l => l.Contains(Seperator + TimeoutKey + Seperator));
            var lingerLog = logLines.FirstOrDefault(l => l.Contains(Seperator + LingerKey + Seperator));
            var limitsLog = logLines.FirstOrDefault(l => l.Contains(Seperator + LimitsKey + Seperator));
            var sweetspotLog = logLines.FirstOrDefault(l => l.Contains(Seperator + SweetSpotKey + Seperator));
            // A SUCCESS line is preferred over an ERROR line wherever each one appears in the log.
            var resultLog = logLines.FirstOrDefault(l => l.Contains(Seperator + SuccessKey + Seperator)) ?? logLines.FirstOrDefault(l => l.Contains(Seperator + ErrorKey + Seperator));
            // These Where queries are deferred, so they are only evaluated when the dictionary is
            // serialized below.
            var distanceLogs = logLines.Where(l => l.Contains(Seperator + DistanceKey + Seperator));
            var directionLogs = logLines.Where(l => l.Contains(Seperator + DirectionKey + Seperator));
            var accelerometerLogs = logLines.Where(l => l.Contains(Seperator + AccelerometerKey + Seperator));
            var values = new Dictionary<string, object>
            {
                { "start", firstLog?.Split(Seperator).First() },
                { "end", lastLog?.Split(Seperator).First() },
                { "device", deviceLog?.Split(Seperator).Last() },
                { "build", buildLog?.Split(Seperator).Last() },
                { "left", leftLog?.Split(Seperator).Skip(1).First() },
                { "right", rightLog?.Split(Seperator).Skip(1).First() },
                { "timeout", timeoutLog?.Split(Seperator).Last() },
                { "linger", lingerLog?.Split(Seperator).Last() },
                { "limits", limitsLog?.Split(Seperator).Last().Replace("SweetSpotLimits", string.Empty).Trim(' ', '-') },
                { "sweetspot", sweetspotLog?.Split(Seperator).Last().Replace("SweetSpot", string.Empty).Trim(' ', '-') },
                { "result", resultLog?.Split(Seperator).Last() },
                { "distance", distanceLogs },
                { "direction", directionLogs },
                { "accelerometer", accelerometerLogs },
                { "raw", LogLines }
            };
            // Serialized as indented UTF-8 JSON with the application/json content type.
            return new StringContent(JsonSerializer.Serialize(values, new JsonSerializerOptions { WriteIndented = true }), Encoding.UTF8, "application/json");
        }

        protected override HttpClient CreateHttpClient(Uri uriPath)
        {
            var client = base.CreateHttpClient(uriPath);
            // Azure Blob Storage's Put Blob request needs this header to say which blob type to
            // create.
            client.DefaultRequestHeaders.Add("x-ms-blob-type", "BlockBlob");
            return client;
        }

        /// <summary>
        /// Reads sweetspot.json from the user's documents folder, if present, and takes four
        /// optional numeric values in seconds. Missing or non-numeric entries leave their property
        /// unchanged; for example, {"Timeout": 2.5} only sets SweetSpotTimeout to 2.5 seconds.
        /// Malformed JSON throws from JsonDocument.Parse and so out of the constructor.
        /// </summary>
        private void LoadLogSettings()
        {
            var directory = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            var filename = "sweetspot.json";
            var path = Path.Combine(directory, filename);
            if (File.Exists(path))
            {
                using var file = JsonDocument.Parse(File.ReadAllText(path));
                var root = file.RootElement;
                if (root.TryGetProperty("PreDelay", out var element) && element.ValueKind == JsonValueKind.Number && element.TryGetSingle(out var preDelay))
                {
                    PreDelay = TimeSpan.FromSeconds(preDelay);
                }
                if (root.TryGetProperty("PostDelay", out element) && element.ValueKind == JsonValueKind.Number && element.TryGetSingle(out var postDelay))
                {
                    PostDelay = TimeSpan.FromSeconds(postDelay);
                }
                if (root.TryGetProperty("Linger", out element) && element.ValueKind == JsonValueKind.Number && element.TryGetSingle(out var linger))
                {
                    Linger = TimeSpan.FromSeconds(linger);
                }
                if (root.TryGetProperty("Timeout", out element) && element.ValueKind == JsonValueKind.Number && element.TryGetSingle(out var timeout))
                {
                    SweetSpotTimeout = TimeSpan.FromSeconds(timeout);
                }
            }
        }

        private void DistanceChanged(object sender, UwbValueChangedEventArgs<float> e)
        {
            // Readings equal to the type's default (0, or a zero vector for direction) are not
            // logged.
            if (e.Value != default)
            {
                // The sender is matched by reference against each product's Uwb object; First
                // throws if none matches.
                var product = _products.First(p => sender == p.Uwb);
                WriteLog(product, DistanceKey, $"{e.Value}");
            }
        }

        private void DirectionChanged(object sender, UwbValueChangedEventArgs<Vector3> e)
        {
            if (e.Value != default)
            {
                var product = _products.First(p => sender == p.Uwb);
                // A direction becomes three fields: X, Y and Z.
                WriteLog(product, DirectionKey, $"{e.Value.X}", $"{e.Value.Y}", $"{e.Value.Z}");
            }
        }

        private void AccelerometerCallbackMethod(Vector3 data)
        {
            // Accelerometer samples are logged as phone lines with X, Y and Z fields.
            WriteLog(AccelerometerKey, $"{data.X}", $"{data.Y}", $"{data.Z}");
        }
    }
}
