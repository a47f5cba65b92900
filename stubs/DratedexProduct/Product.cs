// Stand-in for a Dratedex "BNR" product: the state one product keeps (power, volume, sources,
// playback and queue, sound and stand settings, multiroom, profiles, name, software, alarms) and the
// notifications it raises when that state changes, handed to every open notification stream.
using System.Text.Json.Nodes;
using System.Threading.Channels;

namespace DratedexProduct;

public class Product
{
    public string TypeNumber { get; init; } = "1810";
    public string ItemNumber { get; init; } = "1200298";
    public string Serial { get; init; } = "30000001";
    public string ProductType { get; init; } = "TelveRoA9Mk2";
    public string Mac { get; set; } = "00:11:22:33:44:55";
    public bool SetupMode { get; set; }

    public string Jid => $"{TypeNumber}.{ItemNumber}.{Serial}@products.vendor.example";

    public readonly object Gate = new();

    // Device and profiles
    public string FriendlyName { get; set; } = "Dratedex";
    public string PowerState { get; set; } = "on";
    public string ProximitySensor { get; set; } = "on";
    public string SoftwareVersion { get; set; } = "1.0.0";
    public string AvailableVersion { get; set; } = "2.0.0";
    public string UpdateState { get; set; } = "idle";
    public string UpdateMode { get; set; } = "automatic";
    public string ActiveInterface { get; set; } = "wired";
    public string WirelessStatus { get; set; } = "disconnected";
    public string Ssid { get; set; }
    public string WifiPassphrase { get; set; }
    public Dictionary<string, List<JsonObject>> Accounts { get; } = new() { ["deezer"] = [], ["tuneIn"] = [], ["ralvinexCloud"] = [] };
    public Dictionary<string, byte[]> Sessions { get; } = new();
    public List<(string Ssid, string Encryption, int Rssi)> Networks { get; } = [("Home", "wpa2PskCcmp", -40), ("Guest", "wpa2PskCcmp", -65)];

    // Sound
    public int Volume { get; set; } = 30;
    public bool Muted { get; set; }
    public int MaxVolume { get; set; } = 90;
    public int DefaultVolume { get; set; } = 25;
    public int Bass { get; set; }
    public int Treble { get; set; }
    public bool Loudness { get; set; } = true;
    public bool EcoMode { get; set; }
    public Dictionary<string, string> Rooms { get; } = new() { ["1"] = "Living room" };
    public string ActiveRoom { get; set; } = "1";
    /// <summary>A room compensation's measurement state (init, measuring, measured, complete) while it is not complete.</summary>
    public Dictionary<string, string> RoomStates { get; } = new();

    // Sources and playback
    public List<Source> Sources { get; } = [];
    /// <summary>Another product's source this one plays as its listener (not one of its own sources).</summary>
    public Source JoinedSource { get; set; }
    public string ActiveSource { get; set; }
    public List<string> Listeners { get; } = [];
    public List<string> Peers { get; } = [];
    /// <summary>The address (ADDRESS:PORT) of each peer given one, which it tells when it follows and leaves.</summary>
    public Dictionary<string, string> PeerAddresses { get; } = new();
    public string PlayState { get; set; } = "stop";
    public List<JsonObject> Queue { get; } = [];
    public string PlayNowId { get; set; }
    public int Position { get; set; }
    public int QueueRevision { get; set; } = 1;
    public int NextQueueItem { get; set; } = 1;

    // Stand (TVs)
    public int ActiveStandPosition { get; set; } = 1;

    // Alarms (home triggers)
    public List<JsonObject> Triggers { get; } = [];
    public int NextTrigger { get; set; } = 1;

    public record Source(string Id, string Type, string Category, bool InUse = true)
    {
        public string FriendlyName { get; set; } = Type;
        public bool Enabled { get; set; } = InUse;
        /// <summary>The name of the product a joined source comes from.</summary>
        public string ProductName { get; set; }
    }

    public void AddDefaultSources()
    {
        foreach (var (name, type, category) in new[] { ("Deezer", "DEEZER", "MUSIC"), ("TuneIn", "TUNEIN", "RADIO"), ("Line in", "LINE IN", "MUSIC"), ("Bluetooth", "BLUETOOTH", "MUSIC"), ("Spotify", "SPOTIFY", "MUSIC") })
            Sources.Add(new Source($"{type.Replace(" ", "").ToLowerInvariant()}:{Jid}", type, category) { FriendlyName = name });
    }

    // Notifications
    private long _nextNotificationId = 1;
    private readonly List<Channel<string>> _listeners = [];

    public ChannelReader<string> Listen()
    {
        var channel = Channel.CreateUnbounded<string>();
        lock (_listeners) _listeners.Add(channel);
        return channel.Reader;
    }

    public void StopListening(ChannelReader<string> reader)
    {
        lock (_listeners) _listeners.RemoveAll(c => c.Reader == reader);
    }

    public string NotificationLine(string type, JsonNode data) =>
        new JsonObject
        {
            ["notification"] = new JsonObject
            {
                ["Id"] = Interlocked.Increment(ref _nextNotificationId),
                ["timestamp"] = DateTime.UtcNow.ToString("s"),
                ["type"] = type,
                ["kind"] = "device",
                ["data"] = data
            }
        }.ToJsonString();

    public void Raise(string type, JsonNode data)
    {
        var line = NotificationLine(type, data);
        Console.WriteLine("notify " + line);
        lock (_listeners)
            foreach (var channel in _listeners)
                channel.Writer.TryWrite(line);
    }

    public JsonObject VolumeData() => new()
    {
        ["speaker"] = new JsonObject { ["level"] = Volume, ["muted"] = Muted, ["range"] = new JsonObject { ["minimum"] = 0, ["maximum"] = MaxVolume } }
    };

    public void RaiseVolume() => Raise("VOLUME", VolumeData());
}
