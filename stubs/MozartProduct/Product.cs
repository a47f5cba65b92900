// Stand-in for a Mozart product: what the product keeps (power, volume and mute, sources and the
// active one, the remote's menu and paired remotes, playback state and play queue, sound settings and listening modes, speaker groups and
// multiroom, product info and friendly name, software version and the update it can install,
// alarms and timers) and the WebSocket notifications it raises when these change.
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace MozartProduct
{
    public class Product
    {
        readonly List<WebSocket> listeners = new();

        public Product(Options options)
        {
            Options = options;
            FriendlyName = string.IsNullOrEmpty(options.Name) ? $"Mozart {options.Serial}" : options.Name;
            SoftwareVersion = options.Version;
            AvailableUpdate = options.Update;
            Mac = string.Join(":", MD5.HashData(Encoding.UTF8.GetBytes(options.Serial)).Take(6).Select(b => b.ToString("x2")));
            foreach (var (type, name) in new[] { ("spotify", "Spotify Connect"), ("netRadio", "Radio"), ("bluetooth", "Bluetooth"), ("lineIn", "Line-In"), ("airPlay", "AirPlay"), ("chromeCast", "Chromecast built-in"), ("deezer", "Deezer"), ("tidalConnect", "TIDAL Connect") })
            {
                Sources.Add(new JsonObject { ["id"] = type, ["name"] = name, ["type"] = new JsonObject { ["value"] = type }, ["isEnabled"] = true });
                ContentTriggers[type] = ContentTrigger(Sources[^1]);
            }
            ActiveSourceId = "spotify";
            ResetListeningModes();
            var group = new JsonObject { ["id"] = Guid.NewGuid().ToString(), ["friendlyName"] = "Default", ["isDeleteable"] = false, ["items"] = new JsonArray(), ["speakerPreset"] = 0, ["latencyProfile"] = new JsonObject { ["value"] = "full" } };
            SpeakerGroups.Add(group);
            ActiveSpeakerGroupId = group["id"].ToString();
            // The remote's menu: its "TV" and "MUSIC" menus (the buttons of the remote's TV and MUSIC lists; each source a button
            // under "MUSIC", a speaker has no TV inputs) and the "ListeningPosition" menu, which holds the listening positions' buttons.
            var tv = Guid.NewGuid().ToString();
            var music = Guid.NewGuid().ToString();
            var positions = Guid.NewGuid().ToString();
            RemoteMenu[tv] = new JsonObject { ["id"] = tv, ["label"] = "TV", ["disabled"] = false, ["available"] = true, ["actionList"] = new JsonArray(), ["nextSiblingMenuItemId"] = music };
            RemoteMenu[music] = new JsonObject { ["id"] = music, ["label"] = "MUSIC", ["disabled"] = false, ["available"] = true, ["actionList"] = new JsonArray(), ["nextSiblingMenuItemId"] = positions };
            RemoteMenu[positions] = new JsonObject { ["id"] = positions, ["label"] = "ListeningPosition", ["disabled"] = false, ["available"] = true };
            string previous = null;
            foreach (var source in Sources)
            {
                var id = Guid.NewGuid().ToString();
                RemoteMenu[id] = new JsonObject { ["id"] = id, ["label"] = source["name"].DeepClone(), ["disabled"] = false, ["available"] = true, ["parentMenuItemId"] = music, ["content"] = new JsonObject { ["contentUri"] = source["id"].DeepClone() }, ["actionList"] = new JsonArray(new JsonObject { ["type"] = "activateSource", ["source"] = source["type"].DeepClone() }) };
                RemoteMenu[previous ?? music][previous == null ? "firstChildMenuItemId" : "nextSiblingMenuItemId"] = id;
                previous = id;
            }
            // Power Link outputs "pl{n}l"/"pl{n}r" (left and right of each socket); online where a speaker is plugged in (--powerlink).
            for (int i = 0; i < 4; i++)
            {
                var id = $"pl{i / 2 + 1}{(i % 2 == 0 ? "l" : "r")}";
                Speakers.Add(new JsonObject { ["id"] = id, ["friendlyName"] = id.ToUpperInvariant(), ["outputType"] = "powerLink", ["type"] = null, ["status"] = options.PowerLink.Contains(id) ? "online" : "offline", ["isConfigurable"] = true, ["isDeleteable"] = true, ["speakerGroups"] = new JsonArray() });
            }
        }

        public Options Options { get; }
        public string JabberId => Jid(Options.TypeNumber, Options.ItemNumber, Options.Serial);

        public static string Jid(string type, string item, string serial) => $"{type}.{item}.{serial}@products.vendor.example";
        public string Mac { get; }

        public string Power { get; set; } = "on";
        public int StandbyTimeout { get; set; } = 20;
        public int Volume { get; set; } = 25;
        public int DefaultVolume { get; set; } = 25;
        public int MaximumVolume { get; set; } = 90;
        public bool Muted { get; set; }

        public List<JsonObject> Sources { get; } = new();
        /// <summary>Its content triggers (RoutesContent.cs) by content id: one a source, named as the source until the user changes it.</summary>
        public Dictionary<string, JsonObject> ContentTriggers { get; } = new();
        public JsonObject LineIn { get; set; } = new() { ["delayBypass"] = false, ["delayMs"] = 0, ["lineinSensitivity"] = "medium" };
        /// <summary>Bluetooth devices paired with the product.</summary>
        public List<JsonObject> BluetoothDevices { get; } = new() { new JsonObject { ["address"] = "5c:f3:70:12:34:56", ["name"] = "Phone" } };
        public bool BluetoothVisible { get; set; }
        /// <summary>The Bluetooth remotes paired with the product: the one it comes with.</summary>
        public List<JsonObject> Remotes { get; } = new() { new JsonObject { ["address"] = "00:1b:dc:0a:11:22", ["name"] = "Remote", ["serialNumber"] = "R0000001" } };
        public string ActiveSourceId { get; set; }

        public string PlaybackState { get; set; } = "idle";
        public List<JsonObject> Queue { get; } = new();
        public int QueuePosition { get; set; } = -1;
        public int Progress { get; set; }
        public JsonObject QueueSettings { get; set; } = new() { ["consume"] = false, ["gapless"] = true, ["repeat"] = "none", ["shuffle"] = false };

        public int Bass { get; set; }
        public int Treble { get; set; }
        public bool Loudness { get; set; } = true;
        public bool EcoMode { get; set; }
        public bool FadeIn { get; set; } = true;
        public string Directivity { get; set; } = "narrow";
        public double Ambience { get; set; }
        public JsonObject ToneTouch { get; set; } = new() { ["x"] = 0.0, ["y"] = 0.0 };
        public List<JsonObject> ListeningModes { get; } = new();
        public int ActiveListeningModeId { get; set; }
        public int NextListeningModeId { get; set; } = 1;
        public JsonObject SweetSpot { get; set; } = new() { ["left"] = 2.5, ["right"] = 2.5 };
        public string Placement { get; set; } = "standing";
        public bool ProximityDisabled { get; set; }
        public bool UwbEnabled { get; set; }
        /// <summary>Room compensation (RoutesRoomSense.cs): on or off, its microphone and the switch that cuts it, the last run and its result.</summary>
        public bool RoomCompensationEnabled { get; set; }
        public bool MicrophoneOn { get; set; } = true;
        public bool MicrophoneSwitchOn { get; set; } = true;
        public JsonObject RoomCompensationRun { get; set; } = new() { ["state"] = "done", ["error"] = "noError", ["timeStamp"] = DateTimeOffset.UtcNow.ToString("o") };
        public JsonObject RoomCompensationResult { get; set; }

        public List<JsonObject> SpeakerGroups { get; } = new();
        public SpeakerLink Link { get; } = new();
        /// <summary>Its speaker outputs (MozartSpeaker): online where a speaker is plugged in; the user names its type.</summary>
        public List<JsonObject> Speakers { get; } = new();
        /// <summary>The Power Link speakers it can drive, by the names it knows them by.</summary>
        public static readonly string[] SupportedSpeakers = { "Zaldelio 90", "Zaldelio 50", "Zaldelio 1", "Zaldelio 10" };
        public string IdentifyingChannel { get; set; }
        public bool OutputsForcedOn { get; set; }
        public Dictionary<string, JsonObject> Scenes { get; } = new();
        /// <summary>The scenes run on a product state (e.g. "active"), as the app's MozartSceneTriggerBaseProperties.</summary>
        public Dictionary<string, JsonObject> StateTriggers { get; } = new();
        /// <summary>The remote's menu items by id (RoutesRemote.cs).</summary>
        public Dictionary<string, JsonObject> RemoteMenu { get; } = new();
        public string ActiveSpeakerGroupId { get; set; }
        public bool MultiroomEnabled { get; set; } = true;
        public int WiredLatency { get; set; } = 0;
        public int WirelessLatency { get; set; } = 120;
        public bool AirplayAllowed { get; set; } = true;
        /// <summary>JabberIds of products listening to this one (it leads); the leader this one listens to.</summary>
        public List<string> Listeners { get; } = new();
        public string Leader { get; set; }

        public string FriendlyName { get; set; }
        public string Environment { get; set; } = "live";
        public bool UsageReport { get; set; }
        public bool UserDataUpload { get; set; }
        public bool CastTosAccepted { get; set; }
        /// <summary>The version of its built-in cast receiver, which comes with its software.</summary>
        public string CastVersion => $"1.{SoftwareVersion}";
        /// <summary>The log uploads asked of it (sessionKey, description), which it sends to its maker's log service.</summary>
        public List<JsonObject> LogUploads { get; } = new();

        public string SoftwareVersion { get; set; }
        /// <summary>The version the product can install; empty once installed.</summary>
        public string AvailableUpdate { get; set; }
        public string UpdateState { get; set; } = "idle";
        public int SecondsRemaining { get; set; }
        public bool AutomaticUpdate { get; set; } = true;

        public Dictionary<string, JsonObject> Alarms { get; } = new();
        public Dictionary<string, JsonObject> Timers { get; } = new();
        public string[] AlarmTones { get; } = { "alarm_1", "alarm_2" };

        public IEnumerable<(string, string)> TxtRecords() =>
            new[] { ("wa", Mac), ("tn", Options.TypeNumber), ("in", Options.ItemNumber), ("sn", Options.Serial), ("fv", SoftwareVersion), ("fn", FriendlyName) };

        public JsonObject VolumeState() => new()
        {
            ["default"] = new JsonObject { ["level"] = DefaultVolume },
            ["level"] = new JsonObject { ["level"] = Volume },
            ["maximum"] = new JsonObject { ["level"] = MaximumVolume },
            ["muted"] = new JsonObject { ["muted"] = Muted },
        };

        public JsonObject ActiveSource() => (JsonObject)Sources.First(s => s["id"].ToString() == ActiveSourceId).DeepClone();

        /// <summary>The playing queue item's metadata; empty when nothing is queued.</summary>
        public JsonObject Metadata()
        {
            var metadata = new JsonObject { ["source"] = ActiveSourceId, ["id"] = "" };
            if (QueuePosition >= 0 && QueuePosition < Queue.Count)
            {
                var item = Queue[QueuePosition];
                metadata["title"] = item["metadata"]?["title"]?.DeepClone();
                metadata["artistName"] = item["metadata"]?["artistName"]?.DeepClone();
                metadata["albumName"] = item["metadata"]?["albumName"]?.DeepClone();
                metadata["art"] = item["art"]?.DeepClone() ?? new JsonArray();
                metadata["uri"] = item["uri"]?.DeepClone();
                metadata["id"] = item["uri"]?.DeepClone();
                metadata["queueId"] = item["id"]?.DeepClone();
                metadata["track"] = QueuePosition + 1;
                metadata["trackCount"] = Queue.Count;
                metadata["totalDuration"] = item["metadata"]?["totalDuration"]?.DeepClone() ?? 180;
            }
            return metadata;
        }

        public JsonObject Playback() => new() { ["state"] = new JsonObject { ["value"] = PlaybackState }, ["metadata"] = Metadata() };

        public JsonObject Adjustments() => new()
        {
            ["bass"] = Bass, ["treble"] = Treble, ["loudness"] = Loudness, ["ecoMode"] = EcoMode, ["fadein"] = FadeIn,
            ["directivity"] = Directivity, ["ambience"] = Ambience,
        };

        public JsonObject ProductInfo() => new()
        {
            ["name"] = new JsonObject { ["friendlyName"] = FriendlyName },
            ["production"] = new JsonObject
            {
                ["serialNumber"] = Options.Serial, ["typeNumber"] = Options.TypeNumber, ["itemNumber"] = Options.ItemNumber,
                ["hardwareRevision"] = "1", ["productDefaultName"] = $"Mozart {Options.TypeNumber}", ["wifiCountryCode"] = "DK",
                ["productionTimestamp"] = "2025-05-12T08:30:00Z",
                ["macAddresses"] = new JsonObject { ["macAddresses"] = new JsonArray(new JsonObject { ["name"] = "wlansta0", ["mac"] = Mac }) },
            },
            ["apple"] = new JsonObject { ["homeApp"] = false },
            ["fep"] = new JsonObject { ["version"] = SoftwareVersion },
            ["touch"] = new JsonObject { ["version"] = SoftwareVersion },
        };

        public JsonObject UpdateStatus() => new()
        {
            ["softwareVersion"] = SoftwareVersion,
            ["availableUpdate"] = AvailableUpdate,
            ["state"] = new JsonObject { ["value"] = UpdateState, ["secondsRemaining"] = SecondsRemaining },
        };

        /// <summary>A source's content trigger as it left the factory: its name, a music source, no actions or scenes.</summary>
        public static JsonObject ContentTrigger(JsonObject source) => new()
        {
            ["label"] = source["name"].DeepClone(), ["originalLabel"] = source["name"].DeepClone(), ["available"] = true,
            ["categories"] = new JsonArray("music"), ["actionList"] = new JsonArray(), ["sceneList"] = new JsonArray(),
        };

        public JsonObject ListeningMode(int id) => ListeningModes.FirstOrDefault(m => (int)m["id"] == id);

        /// <summary>The product's own listening modes, as it left the factory.</summary>
        public void ResetListeningModes()
        {
            ListeningModes.Clear();
            foreach (var (name, x, y) in new[] { ("Optimal", 0.0, 0.0), ("Speech", 0.2, 0.6), ("Night", -0.4, -0.2) })
            {
                ListeningModes.Add(new JsonObject
                {
                    ["id"] = NextListeningModeId++, ["name"] = name, ["origin"] = "default", ["role"] = "all",
                    ["features"] = new JsonObject { ["toneTouch"] = new JsonObject { ["x"] = new JsonObject { ["value"] = x }, ["y"] = new JsonObject { ["value"] = y } } },
                    ["triggers"] = new JsonArray(),
                });
            }
            ActiveListeningModeId = (int)ListeningModes[0]["id"];
        }

        /// <summary>Raised when the product reboots: it is off the network until it is back, on the version it runs then.</summary>
        public event Action Rebooting;

        /// <summary>Until then it is rebooting: off the network, it answers no one.</summary>
        public DateTime OfflineUntil { get; private set; }

        /// <summary>Goes off the network for --reboot seconds: its notifications' connections closed.</summary>
        public void Reboot()
        {
            OfflineUntil = DateTime.UtcNow.AddSeconds(Options.RebootSeconds);
            List<WebSocket> open;
            lock (listeners)
            {
                open = listeners.ToList();
            }
            foreach (var socket in open)
            {
                lock (socket)
                {
                    try
                    {
                        socket.CloseOutputAsync(WebSocketCloseStatus.EndpointUnavailable, "rebooting", CancellationToken.None).GetAwaiter().GetResult();
                    }
                    catch (Exception e) when (e is WebSocketException or ObjectDisposedException or InvalidOperationException)
                    {
                    }
                }
            }
            Rebooting?.Invoke();
        }

        public void Listen(WebSocket socket)
        {
            lock (listeners)
            {
                listeners.Add(socket);
            }
        }

        public void Forget(WebSocket socket)
        {
            lock (listeners)
            {
                listeners.Remove(socket);
            }
        }

        /// <summary>Sends {"eventType": ..., "eventData": ...} to every connected app.</summary>
        public void Notify(string eventType, JsonNode data)
        {
            var bytes = Encoding.UTF8.GetBytes(new JsonObject { ["eventType"] = eventType, ["eventData"] = data?.DeepClone() }.ToJsonString());
            List<WebSocket> open;
            lock (listeners)
            {
                open = listeners.Where(l => l.State == WebSocketState.Open).ToList();
            }
            foreach (var socket in open)
            {
                lock (socket)
                {
                    try
                    {
                        socket.SendAsync(bytes, WebSocketMessageType.Text, true, CancellationToken.None).GetAwaiter().GetResult();
                    }
                    catch (Exception e) when (e is WebSocketException or ObjectDisposedException)
                    {
                        Forget(socket);
                    }
                }
            }
        }
    }
}
