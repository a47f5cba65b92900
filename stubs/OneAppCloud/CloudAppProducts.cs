// Stand-in for the OneApp cloud, continued: its product side. The product types of the device
// stand-ins with their cloud ids and type numbers, the account's products (the setting
// ONEAPP_CLOUD_PRODUCTS or --products names those an account starts with), pairing checks, a
// product's cloud setup (stereo pair, speaker groups) and cloud token, the connected-speaker types and linked speakers, software
// releases and their notes, the beta programme, tone-touch presets and product feedback, as the app's Repository calls them.
//
// ONEAPP_CLOUD_PRODUCTS = entries split by ';', each "TYPE,SERIAL,ADDRESS[,SOFTWAREVERSION[,NAME]]":
// TYPE is a type name from ProductKinds (e.g. PARIS), its cloud name or its type number; ADDRESS is the
// product's IP address (with ":port" for a product whose port is not 80) or, for a BLE product, its
// Bluetooth id (a GUID). The product's JabberId is {typeNumber}.{itemNumber}.{serial}@products.vendor.example
// with item number DefaultItemNumber, its MAC address the first six bytes of the MD5 of its serial: a
// device stand-in advertises the same. Without a version it runs the type's latest release.
using System.Runtime.CompilerServices;
using System.Text.Json.Nodes;

namespace OneAppCloud
{
    /// <summary>A product type the cloud lists: its cloud id, the app's type name and the type numbers given to it here.</summary>
    public record ProductKind(string CloudId, string Name, string TypeName, int[] TypeNumbers);

    public record SoftwareRelease(Guid Id, string OfficialVersion, string Name, string ReleaseNotes, DateTime Released);

    /// <summary>What the cloud keeps for an account's products beyond the device list.</summary>
    public class AccountProducts
    {
        /// <summary>Serial numbers of products in the beta software programme.</summary>
        public HashSet<string> BetaProgram { get; } = new();
        /// <summary>Tone-touch presets (ToneTouchDataDto) by the product type's tone-touch name.</summary>
        public Dictionary<string, JsonObject> ToneTouchPresets { get; } = new();
        /// <summary>Accessory software states registered (RegisterAccessorySoftwareDto) by accessory type id.</summary>
        public Dictionary<string, List<JsonObject>> AccessoryStates { get; } = new();
        /// <summary>Product feedback registered (RegisterNPSFeedback), each with its serial number and software version.</summary>
        public List<JsonObject> ProductFeedback { get; } = new();
        /// <summary>The token each product connects to the cloud with (the app hands it to the product), by serial number.</summary>
        public Dictionary<string, string> DeviceTokens { get; } = new();
    }

    public static partial class CloudApp
    {
        public const string DefaultItemNumber = "1200298";
        public const string ProductDomain = "products.vendor.example";

        /// <summary>The device stand-ins' product types (Mozart, Dratedex, SettingsOnly, Zenith, Play and Baldwin families).</summary>
        public static readonly List<ProductKind> ProductKinds = new()
        {
            // Mozart
            new("6bdcde426128416e80647745588eedf8", "Jalnoro Balance", "PARIS", [1800]),
            new("07320bae379b421eab776322e3625b42", "Jalnoro Balance GVA", "PARIS_GVA", [1802]),
            new("1ac17a353af544ffb49209570802903a", "Jalnoro Level", "JALNORO_LEVEL", [1803]),
            new("b67e7c1938f34151bb6144ba72cbe00d", "Jalnoro Emerge", "TOKYO", [1804]),
            new("231a64c3e10548f697b0c628e365693c", "Jalnoro Theatre", "CA44", [1805]),
            new("2bd9b5be88544e4989bd3142f4bcfb89", "EZ4", "EZ4", [1806]),
            new("232b53a1ed494223a0e4fdadbcac97c1", "Jalnoro Premiere", "CA33", [1807]),
            // Dratedex (BNR)
            new("31e1fdc6102348939d2d83df92556f67", "Telvero A6", "TELVERO_A6", [1801]),
            new("5e590cdd17164117ac78a963f86c54fc", "Telvero A9", "TELVERO_A9_MK2", [1810]),
            new("08ea9e57ea354a948a1f05ec74f332f1", "Telvero A9 MK3", "TELVERO_A9_MK3", [1812]),
            new("f6fa518b1ac14ca2aa1b39eef77baaaa", "Jalnoro 2", "JALNORO_2_MK2", [1811]),
            new("d2b816e07e99499daeba09c26495ee26", "RalvinexVision 14", "BEOVISION_14", [1813]),
            // Connected products with neither BNR, Mozart nor Zenith: the SettingsOnly web pages
            new("a871d596eb8c482fa802ab3ad33f5cae", "Telvero A9 MKI", "TELVERO_A9", [1820]),
            new("824927cbd9534dd1a19a063d3462a951", "Telvero A8", "TELVERO_A8", [1821]),
            new("a1ffddd0bc694e73aea7338e6d28e2d9", "Playmaker", "PLAYMAKER", [1822]),
            // Zenith
            new("d02f5c8c7aeb4649ac50c5e729b4a9da", "T38", "BELSABEX_HALO", [1706]),
            // Play portables (BLE)
            new("f83939e0c03f4bbbb8377fadf854daec", "TelveRo A1", "TELVERO_A1", [1644]),
            new("f186d5bfc7314c0597355119f09202ce", "Telvero P6", "TELVERO_P6", [1660]),
            new("18283335fd64489b956ee3659f8bc039", "Telvero H4", "DH4", [1661]),
            new("8e7c553e66a04e418950fa876d12d265", "Telvero E8", "TELVERO_E8", [1662]),
            new("8d0e91786662468dba728be62f3fdb0a", "Calranex 950", "CALRANEX_950", [1663]),
            new("69c761b2dd5f4f0d8ce5c3b67606b286", "DE10", "TELVERO_DE10", [1664]),
            // Baldwin/Syrotec (BLE)
            new("40e24b8c0b6d4742a13d2cf95671a60c", "DE16", "TELVERO_DE16", [1650, 1651]),
            new("e0829a570ab04600b0515692815ce29b", "DE16 case", "TELVERO_DE16_CASE", [1652]),
            new("efb3600462a64ec79108c91629395845", "Telvero H100", "TELVERO_DH14", [1670]),
            new("f7d0a838a6094156ad6b93d8cf6ab464", "Telvero HX", "TELVERO_HX", [1671]),
            new("4dae556241444156b0731250cb6a1164", "Telvero DP3", "TELVERO_DP3", [1672]),
            new("9135b76d26b146a082454708179f08ed", "Calranex 980", "BANGALLAVEL_CALRANEX", [1673]),
        };

        /// <summary>Passive speakers a product drives over Power Link (the app's PowerLinkSpeakerTypeDto); TypeName is the asset package name.</summary>
        public static readonly List<ProductKind> ConnectedSpeakerKinds = new()
        {
            new("eaac96fabcc74ba2a93920babeaa6777", "Zaldelio 90", "zaldelio_90", [2100]),
            new("8df6c854d01d44009df41bbfde777845", "Zaldelio 50", "zaldelio_s50", [2101]),
            new("aab3a94637df42f186dbea2f3f837847", "Zaldelio 1", "zaldelio_1", [2102]),
            new("bf1ad15b3f734abdbda4902dafcfc325", "Zaldelio 10", "zaldelio_10", [2103]),
        };

        /// <summary>Each type's software releases, oldest first; the last is the latest.</summary>
        static readonly Dictionary<string, List<SoftwareRelease>> Releases = ProductKinds.ToDictionary(k => k.CloudId, k => new List<SoftwareRelease>
        {
            Release(k, "1.0.0", new DateTime(2025, 6, 2, 0, 0, 0, DateTimeKind.Utc), "First release."),
            Release(k, "2.0.0", new DateTime(2026, 1, 12, 0, 0, 0, DateTimeKind.Utc), "Listening modes and speaker groups improved."),
        });

        static readonly ConditionalWeakTable<Account, AccountProducts> ProductState = new();

        static SoftwareRelease Release(ProductKind kind, string version, DateTime released, string notes) =>
            new(new Guid(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(kind.CloudId + version))), version, $"{kind.Name} {version}", notes, released);

        static void MapProducts(WebApplication app, RouteGroupBuilder api, RouteGroupBuilder user)
        {
            var db = app.Services.GetRequiredService<Store>();
            foreach (var kind in ProductKinds.Where(k => db.ProductTypes.All(t => t.Id != k.CloudId)))
            {
                db.ProductTypes.Add(new ProductType(kind.CloudId, kind.Name, null, true, kind.TypeNumbers.ToList()));
            }
            string setting = app.Configuration["products"] ?? Environment.GetEnvironmentVariable("ONEAPP_CLOUD_PRODUCTS");
            foreach (var entry in (setting ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                var device = StartingDevice(entry.Split(',', StringSplitOptions.TrimEntries));
                db.Accounts[0].Devices[device["serial"].ToString()] = device;
            }

            api.MapGet("productmetadata/producttypes/connectedSpeakers", () =>
                Json(ConnectedSpeakerKinds.Select(k => new { Id = Guid.Parse(k.CloudId), k.Name, AssetPackageName = k.TypeName, k.TypeNumbers })));

            // Paired to another account than the one asking.
            user.MapGet("devices/{serial}/paired", (HttpContext http, Store db, string serial) =>
            {
                var me = (Account)http.Items[nameof(Account)];
                lock (db.Accounts)
                {
                    return Json(new { Result = db.Accounts.Any(a => a != me && a.Devices.ContainsKey(serial)) });
                }
            });

            user.MapGet("devices/{serial}/setup", (HttpContext http, string serial) => Locked(http, me =>
                me.Devices.TryGetValue(serial, out var device)
                    ? Json(device["deviceCloudConfiguration"] ?? new JsonObject { ["role"] = "Standalone" })
                    : Error(StatusCodes.Status404NotFound, "Error_DeviceNotFound")));

            user.MapPut("devices/{serial}/setup", (HttpContext http, string serial, JsonObject setup) => Locked(http, me =>
            {
                if (!me.Devices.TryGetValue(serial, out var device))
                {
                    return Error(StatusCodes.Status404NotFound, "Error_DeviceNotFound");
                }
                device["deviceCloudConfiguration"] = setup;
                device["lastUpdated"] = DateTime.UtcNow;
                return Json(new { Result = true });
            }));

            // A product of the account gets its cloud token, one per product, kept.
            user.MapGet("devices/{serial}/gettoken", (HttpContext http, string serial, string itemType) => Locked(http, me =>
                me.Devices.ContainsKey(serial)
                    ? Json(new { DeviceToken = Products(me).DeviceTokens.TryGetValue(serial, out var token) ? token : Products(me).DeviceTokens[serial] = Guid.NewGuid().ToString("N"), ErrorModel = "" })
                    : Error(StatusCodes.Status404NotFound, "Error_DeviceNotFound")));

            // Products linked to an account's product (the Power Link speakers it drives), kept in its device entry.
            user.MapPost("devices/{serial}/linkedProducts", (HttpContext http, string serial, JsonObject linked) => Locked(http, me =>
            {
                if (!me.Devices.TryGetValue(serial, out var device))
                {
                    return Error(StatusCodes.Status404NotFound, "Error_DeviceNotFound");
                }
                linked["id"] = Guid.NewGuid().ToString();
                linked["created"] = DateTime.UtcNow;
                ((device["linkedProducts"] ??= new JsonArray()) as JsonArray).Add(linked);
                return Json(linked);
            }));

            user.MapDelete("devices/{serial}/linkedProducts/{id}", (HttpContext http, string serial, string id) => Locked(http, me =>
                Json(new { Result = me.Devices.TryGetValue(serial, out var device) && device["linkedProducts"] is JsonArray linked
                    && linked.Remove(linked.FirstOrDefault(l => (string)l["id"] == id)) })));

            // Without connectionType every linked product goes.
            user.MapDelete("devices/{serial}/linkedProducts", (HttpContext http, string serial, string connectionType) => Locked(http, me =>
            {
                if (!me.Devices.TryGetValue(serial, out var device))
                {
                    return Error(StatusCodes.Status404NotFound, "Error_DeviceNotFound");
                }
                if (device["linkedProducts"] is JsonArray linked)
                {
                    foreach (var gone in linked.Where(l => connectionType == null || string.Equals((string)l["connectionType"], connectionType, StringComparison.OrdinalIgnoreCase)).ToList())
                    {
                        linked.Remove(gone);
                    }
                }
                return Json(new { Result = true });
            }));

            user.MapGet("devices/{serial}/software/betaprogram", (HttpContext http, string serial) => Locked(http, me =>
                me.Devices.ContainsKey(serial)
                    ? Json(new { Result = Products(me).BetaProgram.Contains(serial) })
                    : Error(StatusCodes.Status404NotFound, "Error_DeviceNotFound")));

            user.MapPost("devices/{serial}/software/betaprogram", (HttpContext http, string serial, JsonObject body) => Locked(http, me =>
            {
                if (!me.Devices.ContainsKey(serial))
                {
                    return Error(StatusCodes.Status404NotFound, "Error_DeviceNotFound");
                }
                bool optIn = (bool?)body["optInBetaSoftware"] ?? false;
                _ = optIn ? Products(me).BetaProgram.Add(serial) : Products(me).BetaProgram.Remove(serial);
                return Json(new { OptInBetaSoftware = optIn });
            }));

            // The newest release after version (or the one named by specificVersion); null when the product has it already.
            user.MapGet("softwareupdate/{typeId}/software/latest", (HttpContext http, string typeId, string serialNumber, string version, string specificVersion) =>
                WithReleases(typeId, (kind, releases) =>
                {
                    var release = specificVersion != null
                        ? releases.FirstOrDefault(r => r.OfficialVersion == specificVersion)
                        : releases.Last();
                    if (release == null && specificVersion != null)
                    {
                        return Error(StatusCodes.Status404NotFound, "Error_SoftwareNotFound");
                    }
                    bool newer = specificVersion != null || !Version.TryParse(version, out var current) || Version.Parse(release.OfficialVersion) > current;
                    // A language-pack type's release is its language pack (CloudAppLanguagePacks.cs), naming its languages.
                    bool pack = LanguagePackTypes.Contains(kind.TypeName);
                    return Json(newer ? new
                    {
                        Id = release.Id.ToString(),
                        release.Name,
                        Version = release.OfficialVersion,
                        Description = release.ReleaseNotes,
                        TypeNumber = kind.TypeNumbers[0].ToString(),
                        Md5Hash = pack ? LanguagePackMd5(kind, release.OfficialVersion) : SoftwarePackageMd5(kind, release.OfficialVersion),
                        Type = "Software",
                        Uri = $"{http.Request.Scheme}://{http.Request.Host}/software/{kind.CloudId}/{release.OfficialVersion}" + (pack ? ".langpack" : ".bin"),
                        Date = release.Released,
                        Expire = (DateTime?)null,
                        FactoryReset = false,
                        CustomParameters = pack ? new { SupportedLanguages = VoicePromptLanguages } : null,
                    } : null);
                }));

            user.MapPost("softwareupdate/{typeId}/software/state", (HttpContext http, string typeId, JsonObject state) => Locked(http, me =>
            {
                var states = Products(me).AccessoryStates;
                (states.TryGetValue(typeId.ToLowerInvariant(), out var list) ? list : states[typeId.ToLowerInvariant()] = new()).Add(state);
                return Json(new { Result = true });
            }));

            user.MapGet("softwareupdate/{typeId}/releases", (string typeId) =>
                WithReleases(typeId, (kind, releases) => Json(releases.AsEnumerable().Reverse())));

            user.MapGet("softwareupdate/{typeId}/releases/{version}/releasenotes", (string typeId, string version) =>
                WithReleases(typeId, (kind, releases) => releases.FirstOrDefault(r => r.OfficialVersion == version) is { } release
                    ? Json(new { release.OfficialVersion, release.ReleaseNotes, Created = release.Released.ToString("O") })
                    : Error(StatusCodes.Status404NotFound, "Error_ReleaseNotFound")));

            // Feedback is asked for once a software version, on a product the account has.
            user.MapGet("feedback/h100Launch/isRequested", (HttpContext http, string serialNumber, string softwareVersion) => Locked(http, me =>
                Json(new
                {
                    Result = me.Devices.ContainsKey(serialNumber)
                        && !Products(me).ProductFeedback.Any(f => (string)f["serialNumber"] == serialNumber && (string)f["softwareVersion"] == softwareVersion),
                })));

            user.MapPost("feedback/h100Launch/register", (HttpContext http, JsonObject feedback) => Locked(http, me =>
            {
                if (feedback["serialNumber"] is not JsonValue serial || !me.Devices.ContainsKey(serial.ToString()))
                {
                    return Error(StatusCodes.Status404NotFound, "Error_DeviceNotFound");
                }
                Products(me).ProductFeedback.Add(feedback);
                return Json(new { Result = true });
            }));

            user.MapGet("user/account/tonetouchpresets/{typeName}/default", (string typeName) => Json(DefaultToneTouch(typeName)));

            user.MapGet("user/account/tonetouchpresets/{typeName}", (HttpContext http, string typeName) => Locked(http, me =>
                Products(me).ToneTouchPresets.TryGetValue(typeName, out var presets)
                    ? Json(presets)
                    : Error(StatusCodes.Status404NotFound, "Error_NoPresets")));

            user.MapPut("user/account/tonetouchpresets/{typeName}", (HttpContext http, string typeName, JsonObject presets) => Locked(http, me =>
            {
                if (presets["presets"] is not JsonArray)
                {
                    return Error(StatusCodes.Status400BadRequest, "Error_InvalidPresets");
                }
                Products(me).ToneTouchPresets[typeName] = presets;
                return Json(new { Result = true });
            }));

            user.MapDelete("user/account/tonetouchpresets/{typeName}", (HttpContext http, string typeName) => Locked(http, me =>
                Json(new { Result = Products(me).ToneTouchPresets.Remove(typeName) })));
        }

        static AccountProducts Products(Account me) => ProductState.GetValue(me, _ => new AccountProducts());

        /// <summary>The kind for a type name, cloud name, cloud id or type number.</summary>
        public static ProductKind FindKind(string type) => ProductKinds.FirstOrDefault(k =>
            string.Equals(k.TypeName, type, StringComparison.OrdinalIgnoreCase) || string.Equals(k.Name, type, StringComparison.OrdinalIgnoreCase)
            || string.Equals(k.CloudId, type.Replace("-", ""), StringComparison.OrdinalIgnoreCase) || k.TypeNumbers.Any(n => n.ToString() == type));

        /// <summary>A product of the setting as the device list holds it (the app's AccountDeviceDto), owned by the account.</summary>
        static JsonObject StartingDevice(string[] fields)
        {
            var kind = fields.Length >= 3 ? FindKind(fields[0]) : null;
            if (kind == null)
            {
                throw new ArgumentException($"A product is TYPE,SERIAL,ADDRESS[,SOFTWAREVERSION[,NAME]] with a known type, not '{string.Join(",", fields)}'");
            }
            string serial = fields[1], address = fields[2];
            string typeNumber = kind.TypeNumbers[0].ToString();
            var device = new JsonObject
            {
                ["serial"] = serial,
                ["serialNumber"] = serial,
                ["jabberId"] = $"{typeNumber}.{DefaultItemNumber}.{serial}@{ProductDomain}",
                ["typeNumber"] = typeNumber,
                ["itemNumber"] = DefaultItemNumber,
                ["deviceTypeName"] = kind.TypeName,
                ["friendlyName"] = fields.Length > 4 ? fields[4] : $"{kind.Name} {serial}",
                ["softwareVersion"] = fields.Length > 3 ? fields[3] : Releases[kind.CloudId][^1].OfficialVersion,
                ["macAddress"] = string.Join(":", System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(serial)).Take(6).Select(b => b.ToString("x2"))),
                ["relation"] = 0,
                ["lastUpdated"] = DateTime.UtcNow,
                ["isReloved"] = false,
            };
            if (Guid.TryParse(address, out var bleUuid))
            {
                device["bleUuid"] = bleUuid.ToString();
            }
            else
            {
                var hostPort = address.Split(':');
                device["localIp"] = hostPort[0];
                if (hostPort.Length > 1)
                {
                    device["httpPort"] = int.Parse(hostPort[1]);
                }
            }
            return device;
        }

        static IResult WithReleases(string typeId, Func<ProductKind, List<SoftwareRelease>, IResult> handler) =>
            FindKind(typeId) is { } kind && Releases.TryGetValue(kind.CloudId, out var releases)
                ? handler(kind, releases)
                : Error(StatusCodes.Status404NotFound, "Error_ProductTypeNotFound");

        /// <summary>The listening modes a product type starts with: the same four moods, each at its own spot of the tone-touch plane.</summary>
        static object DefaultToneTouch(string typeName) => new
        {
            Presets = new[] { ("Optimal", 0.0, 0.0), ("Relaxed", -0.5, 0.5), ("Bright", 0.5, 0.5), ("Warm", -0.5, -0.5) }.Select((p, i) => new
            {
                Name = p.Item1,
                DefaultPresetName = $"{typeName}-{p.Item1.ToLowerInvariant()}",
                Index = i,
                Direction = 0,
                Equalizer = new List<int>(),
                X = p.Item2,
                Y = p.Item3,
                Z = 0.0,
            }),
        };
    }
}
