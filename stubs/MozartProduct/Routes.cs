// Stand-in for a Mozart product: the /api/v1 operations the app calls (its MozartRestApi), each
// answered from the product's state, JSON camelCase with enums as strings; a failure answers
// {"errorMessage", "errorCode"} with its status.
using System.Net.WebSockets;
using System.Text.Json.Nodes;

namespace MozartProduct
{
    public static partial class Routes
    {
        public static WebApplication Build(Product p, string url)
        {
            var builder = WebApplication.CreateBuilder();
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.WebHost.UseUrls(url);
            var app = builder.Build();
            app.UseWebSockets();
            // One line a request, as the product's log.
            app.Use(async (http, next) =>
            {
                // Rebooting, it answers no one.
                if (DateTime.UtcNow < p.OfflineUntil)
                {
                    http.Abort();
                    return;
                }
                await next(http);
                Console.WriteLine($"{DateTime.Now:HH:mm:ss.fff} {http.Request.Method} {http.Request.Path}{http.Request.QueryString} {http.Response.StatusCode}");
            });

            app.Map("/api/v1/notifications", async (HttpContext http) =>
            {
                if (!http.WebSockets.IsWebSocketRequest)
                {
                    return Results.BadRequest();
                }
                using var socket = await http.WebSockets.AcceptWebSocketAsync();
                p.Listen(socket);
                var buffer = new byte[1024];
                try
                {
                    while (socket.State == WebSocketState.Open && !(await socket.ReceiveAsync(buffer, http.RequestAborted)).CloseStatus.HasValue)
                    {
                    }
                }
                catch (Exception e) when (e is WebSocketException or OperationCanceledException)
                {
                }
                p.Forget(socket);
                return Results.Empty;
            });

            var api = app.MapGroup("/api/v1");
            MapControl(api, p);
            MapPlayback(api, p);
            MapSound(api, p);
            MapProduct(api, p);
            MapSoftwareUpdate(api, p);
            MapAlarms(api, p);
            MapMultiroom(api, p);
            MapSpeakers(api, p);
            MapSpeakerLink(api, p);
            MapRemote(api, p);
            MapRoomSense(api, p);
            MapContent(api, p);

            // What the product does not serve.
            app.MapFallback((HttpContext http) =>
            {
                return Error(StatusCodes.Status404NotFound, "notFound", "No such operation");
            });
            return app;
        }

        static void MapControl(RouteGroupBuilder api, Product p)
        {
            api.MapGet("state/power", () => Locked(p, () => Json(new JsonObject { ["value"] = p.Power })));

            api.MapPut("state/power", (JsonObject body) => Locked(p, () => SetPower(p, body["value"]?.ToString())));

            api.MapPost("standby", () => Locked(p, () => SetPower(p, "standby")));

            api.MapPost("dranolor/allstandby", () => Locked(p, () => SetPower(p, "standby")));

            api.MapGet("standby/settings", () => Locked(p, () => Json(new JsonObject { ["batteryTimeout"] = p.StandbyTimeout })));

            api.MapPut("standby/settings", (JsonObject body) => Locked(p, () =>
            {
                p.StandbyTimeout = (int?)body["batteryTimeout"] ?? p.StandbyTimeout;
                return Ok();
            }));

            // A reboot ends a pending installation: the product tells it is rebooting, is off the network for the
            // reboot's length (--reboot) and comes back on the new version, its update done.
            api.MapPost("reboot", () => Locked(p, () =>
            {
                if (p.UpdateState != "installationDonePendingReboot")
                {
                    return Ok();
                }
                UpdateStep(p, "rebooting", p.Options.RebootSeconds);
                p.Reboot();
                (p.SoftwareVersion, p.AvailableUpdate, p.UpdateState, p.SecondsRemaining) = (p.AvailableUpdate, "", "idle", 0);
                return Ok();
            }));

            api.MapGet("current/volume", () => Locked(p, () => Json(p.VolumeState())));

            api.MapPut("current/volume/level", (JsonObject body) => Locked(p, () =>
            {
                if ((int?)body["level"] is not int level || level < 0)
                {
                    return Error(StatusCodes.Status400BadRequest, "invalidVolume", "level must be 0 or more");
                }
                p.Volume = Math.Min(level, p.MaximumVolume);
                return VolumeChanged(p);
            }));

            api.MapPut("volume/mute", (JsonObject body) => Locked(p, () =>
            {
                p.Muted = (bool?)body["muted"] ?? p.Muted;
                return VolumeChanged(p);
            }));

            api.MapPut("volume/settings", (JsonObject body) => Locked(p, () =>
            {
                p.DefaultVolume = (int?)body["default"]?["level"] ?? p.DefaultVolume;
                p.MaximumVolume = (int?)body["maximum"]?["level"] ?? p.MaximumVolume;
                p.Volume = Math.Min(p.Volume, p.MaximumVolume);
                return VolumeChanged(p);
            }));

            api.MapGet("available/sources", (bool? useRemoteFiler) => Locked(p, () =>
                Json(new JsonObject { ["items"] = new JsonArray(p.Sources.Where(s => (bool)s["isEnabled"]).Select(s => s.DeepClone()).ToArray()) })));

            api.MapGet("active/source", () => Locked(p, () => Json(p.ActiveSource())));

            api.MapGet("linein/settings", () => Locked(p, () => Json(p.LineIn)));

            api.MapPut("linein/settings", (JsonObject body) => Locked(p, () =>
            {
                if (body["lineinSensitivity"]?.ToString() is not ("high" or "medium" or "low" or "disabled") || (int?)body["delayMs"] is not >= 0)
                {
                    return Error(StatusCodes.Status400BadRequest, "invalidLineIn", "sensitivity high|medium|low|disabled, delayMs 0 or more");
                }
                p.LineIn = (JsonObject)body.DeepClone();
                return Ok();
            }));

            // A speaker: no HDMI inputs and no stand.
            api.MapGet("hdmi/all", () => Json(new JsonArray()));

            api.MapGet("stand/info", () => Error(StatusCodes.Status404NotFound, "noStand", "This product has no stand"));

            api.MapGet("bluetooth/devices/status", () => Locked(p, () => Json(new JsonObject { ["items"] = Array(p.BluetoothDevices) })));

            // Visible, a phone nearby can pair with the product over Bluetooth.
            api.MapPut("bluetooth/visibility/on", (bool enable) => Locked(p, () =>
            {
                p.BluetoothVisible = enable;
                return Ok();
            }));

            api.MapDelete("unpair/device/{address}", (string address) => Locked(p, () =>
                p.BluetoothDevices.RemoveAll(d => d["address"].ToString() == address) > 0 ? Ok() : Error(StatusCodes.Status404NotFound, "unknownDevice", $"No device {address}")));

            api.MapPut("active/source/{sourceId}", (string sourceId) => Locked(p, () => SetSource(p, sourceId)));
        }

        /// <summary>Choosing a source wakes the product.</summary>
        static IResult SetSource(Product p, string sourceId)
        {
            if (p.Sources.All(s => s["id"].ToString() != sourceId))
            {
                return Error(StatusCodes.Status404NotFound, "unknownSource", $"No source {sourceId}");
            }
            if (p.Power != "on")
            {
                SetPower(p, "on");
            }
            p.ActiveSourceId = sourceId;
            p.Notify("WebSocketEventSourceChange", p.ActiveSource());
            return Ok();
        }

        /// <summary>Standby stops playback; any other state wakes the product.</summary>
        static IResult SetPower(Product p, string value)
        {
            if (value is not ("on" or "standby" or "networkStandby" or "off"))
            {
                return Error(StatusCodes.Status400BadRequest, "invalidPowerState", $"Cannot go to {value}");
            }
            p.Power = value;
            p.Notify("WebSocketEventPowerState", new JsonObject { ["value"] = value });
            if (value != "on" && p.PlaybackState is "started" or "buffering")
            {
                SetPlayback(p, "stopped");
            }
            return Ok();
        }

        static IResult VolumeChanged(Product p)
        {
            p.Notify("WebSocketEventVolume", p.VolumeState());
            return Ok();
        }

        static void SetPlayback(Product p, string state)
        {
            p.PlaybackState = state;
            p.Notify("WebSocketEventPlaybackState", new JsonObject { ["value"] = state });
        }

        static IResult Locked(Product p, Func<IResult> handler)
        {
            lock (p)
            {
                return handler();
            }
        }

        static IResult Json(JsonNode value) => Results.Content(value.ToJsonString(), "application/json");

        static IResult Ok() => Results.Ok();

        static IResult Error(int status, string code, string message) =>
            Results.Content(new JsonObject { ["errorMessage"] = message, ["errorCode"] = code, ["errorId"] = Guid.NewGuid().ToString() }.ToJsonString(), "application/json", statusCode: status);

        static JsonArray Array(IEnumerable<JsonObject> items) => new(items.Select(i => i.DeepClone()).ToArray());

        /// <summary>A copy of items kept by id, as one object keyed by id.</summary>
        static JsonObject Map(IDictionary<string, JsonObject> items) => new(items.Select(kv => KeyValuePair.Create(kv.Key, kv.Value.DeepClone())));
    }
}
