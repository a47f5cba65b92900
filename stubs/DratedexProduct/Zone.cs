// Stand-in for a Dratedex "BNR" product: the zone service (RalvinexZone): volume, sources and the
// active source (multiroom listeners too), the remote-control commands that drive playback, and the
// play queue. Zone bodies are wrapped one level ({"name": {...}}) where the app unwraps them (not the
// active sources, which it reads as they come).
using System.Text.Json.Nodes;

namespace DratedexProduct;

public static class Zone
{
    public const string Root = "/RalvinexZone/Zone/";

    static JsonObject Links(params (string Rel, string Href)[] links)
    {
        var o = new JsonObject();
        foreach (var (rel, href) in links) o[rel] = new JsonObject { ["href"] = href };
        return o;
    }

    static IResult Json(JsonNode body) => DeviceRoutes.Json(body);
    static IResult Wrapped(string key, JsonNode body) => Json(new JsonObject { [key] = body });
    static Task<JsonNode> Body(HttpRequest r) => DeviceRoutes.Body(r);

    public static void SetPower(Product p, string state)
    {
        lock (p.Gate)
        {
            p.PowerState = state == "reboot" ? "on" : state;
            if (state is "standby" or "allStandby")
            {
                p.PlayState = "stop";
                p.ActiveSource = null;
                p.Listeners.Clear();
            }
        }
        if (state is "standby" or "allStandby")
        {
            p.Raise("SHUTDOWN", new JsonObject { ["reason"] = state });
            p.Raise("SOURCE", new JsonObject());
        }
    }

    public static void Map(WebApplication app, Product p)
    {
        // Volume
        app.MapGet(Root + "Sound/Volume", () => Wrapped("volume", VolumeBody(p)));
        app.MapGet(Root + "Sound/Volume/Speaker/Level", () => Wrapped("level", p.Volume));
        app.MapPut(Root + "Sound/Volume/Speaker/Level", async (HttpRequest r) =>
        {
            var level = (await Body(r))?["level"]?.GetValue<int>();
            if (level is not int value || value < 0) return Results.BadRequest();
            lock (p.Gate) { p.Volume = Math.Min(value, p.MaxVolume); if (p.PowerState != "on") p.PowerState = "on"; }
            p.RaiseVolume();
            return Results.Ok();
        });
        app.MapGet(Root + "Sound/Volume/Speaker/Muted", () => Json(new JsonObject { ["muted"] = p.Muted }));
        app.MapPut(Root + "Sound/Volume/Speaker/Muted", async (HttpRequest r) =>
        {
            var muted = (await Body(r))?["muted"]?.GetValue<bool>();
            if (muted == null) return Results.BadRequest();
            p.Muted = muted.Value;
            p.RaiseVolume();
            return Results.Ok();
        });
        app.MapGet(Root + "Sound/Volume/Speaker/DefaultLevel", () => Json(new JsonObject { ["defaultLevel"] = p.DefaultVolume }));
        app.MapPut(Root + "Sound/Volume/Speaker/DefaultLevel", async (HttpRequest r) =>
        {
            var level = (await Body(r))?["defaultLevel"]?.GetValue<int>();
            if (level is not int value || value < 0 || value > p.MaxVolume) return Results.BadRequest();
            p.DefaultVolume = value;
            return Results.Ok();
        });
        app.MapPut(Root + "Sound/Volume/Speaker/Range", async (HttpRequest r) =>
        {
            var range = (await Body(r))?["range"];
            if (range?["maximum"]?.GetValue<int>() is not int max || max <= 0 || max > 100) return Results.BadRequest();
            lock (p.Gate) { p.MaxVolume = max; p.Volume = Math.Min(p.Volume, max); p.DefaultVolume = Math.Min(p.DefaultVolume, max); }
            p.RaiseVolume();
            return Results.Ok();
        });
        app.MapPost(Root + "Sound/Volume/Speaker/ContinuousLevelAction", async (HttpRequest r) =>
        {
            var action = (await Body(r))?["continuousLevelAction"]?.GetValue<string>();
            var step = action switch { "continuousUp" => 5, "continuousDown" => -5, _ => 0 };
            if (step == 0) return Results.Ok();
            lock (p.Gate) p.Volume = Math.Clamp(p.Volume + step, 0, p.MaxVolume);
            p.RaiseVolume();
            return Results.Ok();
        });

        // Sources
        app.MapGet(Root + "Sources/", () =>
        {
            var list = new JsonArray();
            lock (p.Gate)
                foreach (var s in p.Sources)
                    list.Add(new JsonArray(s.Id, SourceBody(p, s)));
            return Wrapped("sources", list);
        });
        app.MapPut(Root + "Sources/{id}", async (string id, HttpRequest r) =>
        {
            var body = await Body(r) as JsonObject;
            var source = p.Sources.FirstOrDefault(s => s.Id == id);
            if (source == null) return Results.NotFound();
            if (body?["friendlyName"]?.GetValue<string>() is { Length: > 0 } name) source.FriendlyName = name;
            if (body?["inUse"]?.GetValue<bool>() is bool inUse) source.Enabled = inUse;
            p.Raise("SOURCE_LIST_CHANGED", new JsonObject());
            return Results.Ok();
        });
        app.MapPost(Root + "Sources/move", (string id, int moveto) =>
        {
            lock (p.Gate)
            {
                var source = p.Sources.FirstOrDefault(s => s.Id == id);
                if (source == null || moveto < 0 || moveto >= p.Sources.Count) return Results.NotFound();
                p.Sources.Remove(source);
                p.Sources.Insert(moveto, source);
            }
            p.Raise("SOURCE_LIST_CHANGED", new JsonObject());
            return Results.Ok();
        });

        // Active source (primary experience) and its listeners (multiroom)
        app.MapGet(Root + "ActiveSources/", () =>
        {
            var body = new JsonObject { ["_links"] = Links(("/relation/modify", Root + "ActiveSources/")) };
            if (Experience(p) is { } experience)
            {
                // Read back: the listeners with their links, and the products it can expand to.
                experience.Remove("listener");
                lock (p.Gate)
                    experience["listenerList"] = new JsonObject
                    {
                        ["listener"] = new JsonArray(p.Listeners.Select(l => (JsonNode)new JsonObject
                        {
                            ["jid"] = l, ["_links"] = Links(("/relation/delete", Root + "ActiveSources/primaryExperience/?jid=" + Uri.EscapeDataString(l)))
                        }).ToArray()),
                        ["_capabilities"] = new JsonObject { ["value"] = new JsonObject { ["listener.jid"] = new JsonArray(p.Peers.Select(j => (JsonNode)j).ToArray()) } },
                        ["_links"] = Links(("/relation/create", Root + "ActiveSources/primaryExperience/"))
                    };
                body["primaryExperience"] = experience;
            }
            return Json(body);
        });
        app.MapPost(Root + "ActiveSources/", async (HttpRequest r) =>
        {
            var body = await Body(r);
            var id = body?["primaryExperience"]?["source"]?["id"]?.GetValue<string>() ?? body?["activeSources"]?["primary"]?.GetValue<string>();
            if (id == null) return Results.BadRequest();
            lock (p.Gate)
            {
                var source = p.Sources.FirstOrDefault(s => s.Id == id);
                if (source == null)
                {
                    // Another product's source: this one joins that experience as a listener.
                    var jid = body?["primaryExperience"]?["source"]?["product"]?["jid"]?.GetValue<string>();
                    if (jid == null) return Results.NotFound();
                    var type = body?["primaryExperience"]?["source"]?["sourceType"]?["type"]?.GetValue<string>() ?? id.Split(':')[0];
                    source = new Product.Source(id, type, "MUSIC") { FriendlyName = body?["primaryExperience"]?["source"]?["friendlyName"]?.GetValue<string>() ?? id, ProductName = body?["primaryExperience"]?["source"]?["product"]?["friendlyName"]?.GetValue<string>() };
                    p.JoinedSource = source;
                }
                p.ActiveSource = id;
                p.PowerState = "on";
                p.PlayState = "play";
            }
            p.Raise("SOURCE", new JsonObject { ["primaryExperience"] = Experience(p) });
            return Results.Ok();
        });
        app.MapDelete(Root + "ActiveSources/primaryExperience/", (string jid, HttpResponse r) =>
        {
            lock (p.Gate)
            {
                if (jid != null) { if (!p.Listeners.Remove(jid)) return Results.NotFound(); }
                else { p.ActiveSource = null; p.PlayState = "stop"; p.Listeners.Clear(); }
            }
            p.Raise(jid != null ? "SOURCE_EXPERIENCE_CHANGED" : "SOURCE", new JsonObject { ["primaryExperience"] = Experience(p) });
            // The listener taken back leaves the experience.
            if (jid != null) Tell(p, r, jid, HttpMethod.Delete, null, null);
            return Results.Ok();
        });
        app.MapPost(Root + "ActiveSources/primaryExperience/", async (HttpRequest r) =>
        {
            var jid = (await Body(r))?["listener"]?["jid"]?.GetValue<string>();
            if (jid == null) return Results.BadRequest();
            lock (p.Gate)
            {
                if (p.ActiveSource == null) return Results.Conflict();
                if (!p.Peers.Contains(jid)) return Results.NotFound();
                if (!p.Listeners.Contains(jid)) p.Listeners.Add(jid);
            }
            // The listener joins it (its active source is then this product's source); once it plays it, this product tells it.
            void Joined() => p.Raise("SOURCE_EXPERIENCE_CHANGED", new JsonObject { ["primaryExperience"] = Experience(p) });
            if (!Tell(p, r.HttpContext.Response, jid, HttpMethod.Post, new JsonObject { ["primaryExperience"] = new JsonObject { ["source"] = Experience(p)?["source"]?.DeepClone() } }, Joined)) Joined();
            return Results.Ok();
        });

        // Commands (remote-control keys): playback, power toggle.
        app.MapPost(Root + "{group}/{command}", (string group, string command) => Command(p, group + "/" + command) ? Results.Ok() : Results.NotFound());
        app.MapPost(Root + "{group}/{command}/Release", () => Results.Ok());

        // TV stand positions
        app.MapGet(Root + "Stand/", () =>
        {
            var list = new JsonArray();
            lock (p.Gate)
                foreach (var (id, name, type) in StandPositions)
                    list.Add(new JsonObject { ["id"] = id, ["digit"] = id, ["friendlyName"] = name, ["type"] = type });
            return Wrapped("stand", new JsonObject { ["list"] = list, ["active"] = p.ActiveStandPosition, ["manuallyAdjusted"] = false });
        });
        app.MapPut(Root + "Stand/Active/", async (HttpRequest r) =>
        {
            var active = (await Body(r))?["active"]?.GetValue<int>();
            if (active is not int id || StandPositions.All(s => s.Id != id)) return Results.NotFound();
            p.ActiveStandPosition = id;
            p.Raise("RESOURCE_CHANGED", new JsonObject { ["resource"] = Root + "Stand/Active/" });
            return Results.Ok();
        });

        PlayQueue.Map(app, p);
    }

    static readonly HttpClient PeerClient = new() { Timeout = TimeSpan.FromSeconds(10) };
    static readonly TimeSpan HandOver = TimeSpan.FromMilliseconds(500);

    // A leader tells a listener given with its address (--peers JID=ADDRESS:PORT) that it joins its experience
    // (POST ActiveSources/ with the leader's source) or leaves it (DELETE ActiveSources/primaryExperience/), as a
    // product does over its own network: a moment after it has answered the app. Once a joining listener has answered
    // (it plays the experience), a moment later, `joined` runs. False where the listener is not told (no address).
    static bool Tell(Product p, HttpResponse answer, string jid, HttpMethod method, JsonNode body, Action joined)
    {
        if (!p.PeerAddresses.TryGetValue(jid, out var address)) return false;
        var request = new HttpRequestMessage(method, $"http://{address}{Root}ActiveSources/{(body == null ? "primaryExperience/" : "")}");
        if (body != null) request.Content = new StringContent(body.ToJsonString(), System.Text.Encoding.UTF8, "application/json");
        answer.OnCompleted(() =>
        {
            _ = Task.Run(async () =>
            {
                try
                {
                    await Task.Delay(HandOver);
                    using var response = await PeerClient.SendAsync(request);
                    Console.WriteLine($"told {jid}: {method} {(int)response.StatusCode}");
                    if (joined != null && response.IsSuccessStatusCode) { await Task.Delay(HandOver); joined(); }
                }
                catch (Exception e) { Console.WriteLine($"told {jid}: {method} failed: {e.Message}"); }
            });
            return Task.CompletedTask;
        });
        return true;
    }

    static readonly (int Id, string Name, string Type)[] StandPositions = [(1, "Standby", "standby"), (2, "Watching", "userDefined"), (3, "Listening", "userDefined")];

    static bool Command(Product p, string command)
    {
        string state;
        lock (p.Gate)
        {
            switch (command)
            {
                case "Stream/Play": if (p.ActiveSource == null) return false; p.PlayState = "play"; break;
                case "Stream/Pause": if (p.ActiveSource == null) return false; p.PlayState = "pause"; break;
                case "Stream/Stop": p.PlayState = "stop"; break;
                case "Stream/Forward": PlayQueue.Step(p, 1); break;
                case "Stream/Backward": PlayQueue.Step(p, -1); break;
                case "List/Shuffle" or "List/Repeat" or "List/StepUp" or "List/StepDown" or "List/PreviousElement": break;
                case "Device/TogglePower":
                    var on = p.PowerState != "on";
                    Monitor.Exit(p.Gate);
                    try { SetPower(p, on ? "on" : "standby"); } finally { Monitor.Enter(p.Gate); }
                    return true;
                default:
                    return command.StartsWith("Cursor/") || command.StartsWith("Menu/") || command.StartsWith("Generic/") || command.StartsWith("Device/");
            }
            state = p.PlayState;
        }
        p.Raise("PROGRESS_INFORMATION", new JsonObject { ["playQueueItemId"] = p.PlayNowId, ["state"] = state, ["position"] = p.Position, ["seekSupported"] = true });
        return true;
    }

    public static JsonObject VolumeBody(Product p) => new()
    {
        ["speaker"] = new JsonObject
        {
            ["range"] = new JsonObject { ["minimum"] = 0, ["maximum"] = p.MaxVolume, ["_links"] = Links(("/relation/modify", Root + "Sound/Volume/Speaker/Range")) },
            ["level"] = p.Volume,
            ["muted"] = p.Muted,
            ["defaultLevel"] = p.DefaultVolume
        }
    };

    static JsonObject SourceBody(Product p, Product.Source s) => new()
    {
        ["id"] = s.Id,
        ["friendlyName"] = s.FriendlyName,
        ["sourceType"] = new JsonObject { ["type"] = s.Type },
        ["category"] = s.Category,
        ["inUse"] = s.Enabled,
        ["linkable"] = true,
        ["product"] = new JsonObject { ["jid"] = s.Id.Contains(':') ? s.Id[(s.Id.IndexOf(':') + 1)..] : p.Jid, ["friendlyName"] = s.ProductName ?? p.FriendlyName }
    };

    static JsonObject Experience(Product p)
    {
        lock (p.Gate)
        {
            var source = p.Sources.FirstOrDefault(s => s.Id == p.ActiveSource) ?? (p.JoinedSource?.Id == p.ActiveSource ? p.JoinedSource : null);
            if (source == null) return null;
            return new JsonObject
            {
                ["source"] = SourceBody(p, source),
                ["listener"] = new JsonArray(p.Listeners.Select(l => (JsonNode)l).ToArray()),
                ["state"] = p.PlayState,
                ["lastUsed"] = DateTime.UtcNow.ToString("s") + "Z"
            };
        }
    }
}
