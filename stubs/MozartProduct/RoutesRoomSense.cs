// Stand-in for a Mozart product: room compensation (room sense), measured with its calibration
// microphone. A run measures each speaker asked for (none named: its own drivers and the Power Link
// speakers plugged in and named), telling each measurement as it goes, and yields a speaker group
// suggestion: each speaker's role (its own drivers' are theirs; a Power Link speaker's from where it
// stands seen from the microphone), its distance (cm) and a gain (dB) that levels it with the
// farthest. Positions are metres from the product, x to the listener's right, y towards the
// listener; the microphone stands where --microphone says.
using System.Text.Json.Nodes;

namespace MozartProduct
{
    public static partial class Routes
    {
        /// <summary>Where the product's own drivers and its Power Link outputs' speakers stand.</summary>
        static readonly Dictionary<string, (double X, double Y)> SpeakerPositions = new()
        {
            ["LeftFront"] = (-0.4, 0), ["CentreFront"] = (0, 0), ["RightFront"] = (0.4, 0),
            ["LeftSideFiring"] = (-0.6, 0), ["RightSideFiring"] = (0.6, 0), ["LeftUpFiring"] = (-0.3, 0), ["RightUpFiring"] = (0.3, 0),
            ["pl1l"] = (-2, 3), ["pl1r"] = (2, 3), ["pl2l"] = (-1.5, 5), ["pl2r"] = (1.5, 5),
        };

        const int MeasurementMs = 250;

        static void MapRoomSense(RouteGroupBuilder api, Product p)
        {
            api.MapGet("sound/settings/room/compensation", () => Locked(p, () => Json(RoomCompensationInfo(p))));

            api.MapPut("sound/settings/roomcompensation", (JsonObject body) => Locked(p, () =>
            {
                p.RoomCompensationEnabled = (bool?)body["value"] ?? p.RoomCompensationEnabled;
                return Ok();
            }));

            api.MapGet("microphone/state", () => Locked(p, () => Json(new JsonObject
            {
                ["microphoneState"] = new JsonObject { ["value"] = p.MicrophoneOn ? "on" : "off" },
                ["microphoneSwitchState"] = new JsonObject { ["value"] = p.MicrophoneSwitchOn ? "on" : "off" },
            })));

            // Its own microphone and the calibration microphone, both cut by the switch.
            api.MapGet("microphone/input/states", () => Locked(p, () => Json(new JsonObject
            {
                ["items"] = new JsonArray(Enumerable.Range(0, 2).Select(_ => (JsonNode)new JsonObject { ["microphoneState"] = new JsonObject { ["value"] = p.MicrophoneSwitchOn ? "on" : "off" } }).ToArray()),
            })));

            api.MapPost("start/sound/settings/room/compensation", (JsonObject body) => Locked(p, () =>
            {
                if ((string)p.RoomCompensationRun["state"] == "running")
                {
                    return Error(StatusCodes.Status409Conflict, "busy", "A room compensation is running");
                }
                var online = p.Speakers.Where(s => (string)s["status"] == "online" && !string.IsNullOrEmpty((string)s["type"])).ToDictionary(s => (string)s["id"]);
                var asked = (body["speakerList"] as JsonArray)?.Select(n => n?.ToString()).ToList();
                var speakers = asked is { Count: > 0 } ? asked : SpeakerPositions.Keys.Where(id => !id.StartsWith("pl") || online.ContainsKey(id)).ToList();
                var error = !p.MicrophoneOn ? "microphoneMuted" : !p.MicrophoneSwitchOn ? "microphoneSwitchOff"
                    : speakers.Any(id => !SpeakerPositions.ContainsKey(id) || (id.StartsWith("pl") && !online.ContainsKey(id))) ? "invalidSpeakerList" : "noError";
                p.RoomCompensationRun = Run(error == "noError" ? "running" : "error", error);
                p.Notify("WebSocketEventRoomCompensationState", new JsonObject { ["state"] = p.RoomCompensationRun["state"].DeepClone() });
                if (error == "noError")
                {
                    _ = Task.Run(() => Measure(p, speakers, online, body));
                }
                return Json(RoomCompensationInfo(p));
            }));
        }

        static async Task Measure(Product p, List<string> speakers, Dictionary<string, JsonObject> online, JsonObject request)
        {
            foreach (var id in speakers)
            {
                p.Notify("WebSocketEventRoomCompensationCurrentMeasurementEvent", new JsonObject { ["speakerId"] = id, ["state"] = "started" });
                await Task.Delay(MeasurementMs);
                p.Notify("WebSocketEventRoomCompensationCurrentMeasurementEvent", new JsonObject { ["speakerId"] = id, ["state"] = "done" });
            }
            lock (p)
            {
                var (mx, my) = (p.Options.Microphone[0], p.Options.Microphone[1]);
                var distances = speakers.ToDictionary(id => id, id => Math.Round(Math.Sqrt(Math.Pow(SpeakerPositions[id].X - mx, 2) + Math.Pow(SpeakerPositions[id].Y - my, 2)) * 100));
                var farthest = distances.Values.Max();
                var items = speakers.Select(id => (JsonNode)new JsonObject
                {
                    ["id"] = id,
                    ["role"] = id.StartsWith("pl") ? Role(SpeakerPositions[id], mx, my) : id,
                    ["distance"] = (int)distances[id],
                    ["gain"] = Math.Round(20 * Math.Log10(distances[id] / farthest) * 2) / 2,
                    ["type"] = online.TryGetValue(id, out var output) ? output["type"]?.DeepClone() : null,
                    ["friendlyName"] = output?["friendlyName"]?.DeepClone(),
                }).ToArray();
                p.RoomCompensationResult = new JsonObject
                {
                    ["placement"] = p.Placement == "wall" ? "nearWall" : "free",
                    ["timeStamp"] = DateTimeOffset.UtcNow.ToString("o"),
                    ["speakerGroupSuggestion"] = new JsonObject
                    {
                        ["roomCompensationId"] = Guid.NewGuid().ToString(),
                        ["items"] = new JsonArray(items),
                        ["speakerPreset"] = request["speakerPreset"]?.DeepClone(),
                        ["latencyProfile"] = request["latencyProfile"]?.DeepClone(),
                    },
                };
                p.RoomCompensationEnabled = true;
                p.RoomCompensationRun = Run("done", "noError");
            }
            p.Notify("WebSocketEventRoomCompensationState", new JsonObject { ["state"] = "done" });
        }

        /// <summary>A Power Link speaker's role: front, surround (beside the microphone, within a metre) or back; left or right of it; centre in front of it.</summary>
        static string Role((double X, double Y) at, double mx, double my)
        {
            var row = at.Y < my - 1 ? "Front" : at.Y <= my + 1 ? "Surround" : "Back";
            return row == "Front" && Math.Abs(at.X - mx) < 0.25 ? "CentreFront" : (at.X < mx ? "Left" : "Right") + row;
        }

        static JsonObject Run(string state, string error) => new() { ["state"] = state, ["error"] = error, ["timeStamp"] = DateTimeOffset.UtcNow.ToString("o") };

        static JsonObject RoomCompensationInfo(Product p) => new()
        {
            ["enabled"] = new JsonObject { ["value"] = p.RoomCompensationEnabled },
            ["lastRun"] = p.RoomCompensationRun.DeepClone(),
            ["lastResult"] = p.RoomCompensationResult?.DeepClone(),
            ["type"] = new JsonObject { ["value"] = "advanced" },
        };
    }
}
