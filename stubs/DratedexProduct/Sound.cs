// Stand-in for a Dratedex "BNR" product: its sound settings (RalvinexZone/Zone/Sound): bass, treble,
// loudness and eco mode with their ranges, and its room compensations (the list, the active one, and a
// new one's measurement: created in state init, set to measuring, it passes measured to complete, each
// step raised as SOUND_ROOM_COMPENSATION_STATE).
using System.Text.Json.Nodes;

namespace DratedexProduct;

public static class Sound
{
    const string Adjustment = Zone.Root + "Sound/Adjustment/";
    const string Rooms = Zone.Root + "Sound/RoomCompensation/";

    static JsonObject Links(params (string Rel, string Href)[] links)
    {
        var o = new JsonObject();
        foreach (var (rel, href) in links) o[rel] = new JsonObject { ["href"] = href };
        return o;
    }

    static JsonObject Range(int min, int max) => new() { ["min"] = min, ["max"] = max, ["step"] = 1 };

    public static void Map(WebApplication app, Product p)
    {
        app.MapGet(Adjustment, () => DeviceRoutes.Json(new JsonObject { ["adjustment"] = AdjustmentBody(p) }));
        app.MapPut(Adjustment, async (HttpRequest r) =>
        {
            if ((await DeviceRoutes.Body(r))?["adjustment"] is not JsonObject sent) return Results.BadRequest();
            int? bass = sent["bass"]?.GetValue<int>(), treble = sent["treble"]?.GetValue<int>();
            if (bass is < -6 or > 6 || treble is < -6 or > 6) return DeviceRoutes.Error(400, "outOfRange", "bass and treble go from -6 to 6");
            lock (p.Gate)
            {
                p.Bass = bass ?? p.Bass;
                p.Treble = treble ?? p.Treble;
                p.Loudness = sent["loudness"]?.GetValue<bool>() ?? p.Loudness;
                p.EcoMode = sent["ecomode"]?.GetValue<bool>() ?? p.EcoMode;
            }
            p.Raise("RESOURCE_CHANGED", new JsonObject { ["resource"] = Adjustment });
            return DeviceRoutes.Json(new JsonObject { ["adjustment"] = AdjustmentBody(p) });
        });
        app.MapPost(Adjustment + "reset", () =>
        {
            lock (p.Gate) { p.Bass = 0; p.Treble = 0; p.Loudness = true; p.EcoMode = false; }
            return Results.Ok();
        });

        app.MapGet(Rooms, () =>
        {
            lock (p.Gate)
                return DeviceRoutes.Json(new JsonObject
                {
                    ["roomCompensation"] = new JsonObject
                    {
                        ["active"] = p.ActiveRoom,
                        ["list"] = new JsonArray(p.Rooms.Select(kv => (JsonNode)new JsonObject
                        {
                            ["id"] = kv.Key, ["friendlyName"] = kv.Value, ["state"] = new JsonObject { ["state"] = p.RoomStates.GetValueOrDefault(kv.Key, "complete") },
                            ["_links"] = Links(("/relation/modify", Rooms + kv.Key), ("/relation/delete", Rooms + kv.Key))
                        }).ToArray()),
                        ["_links"] = Links(("/relation/create", Rooms), ("/relation/modify", Rooms))
                    }
                });
        });
        app.MapPut(Rooms, async (HttpRequest r) =>
        {
            var active = (await DeviceRoutes.Body(r))?["roomCompensation"]?["active"]?.GetValue<string>();
            lock (p.Gate)
            {
                if (!string.IsNullOrEmpty(active) && !p.Rooms.ContainsKey(active)) return Results.NotFound();
                p.ActiveRoom = string.IsNullOrEmpty(active) ? null : active;
            }
            p.Raise("RESOURCE_CHANGED", new JsonObject { ["resource"] = Rooms });
            return Results.Ok();
        });
        app.MapPost(Rooms, async (HttpRequest r) =>
        {
            var name = (await DeviceRoutes.Body(r))?["roomCompensation"]?["friendlyName"]?.GetValue<string>() ?? "Room";
            string id;
            lock (p.Gate)
            {
                id = (p.Rooms.Keys.Select(int.Parse).DefaultIfEmpty(0).Max() + 1).ToString();
                p.Rooms[id] = name;
                p.RoomStates[id] = "init";
            }
            return DeviceRoutes.Json(new JsonObject
            {
                ["roomCompensation"] = new JsonObject
                {
                    ["id"] = id, ["friendlyName"] = name, ["state"] = new JsonObject { ["state"] = "init" },
                    ["_links"] = Links(("/relation/modify", Rooms + id), ("/relation/delete", Rooms + id))
                }
            });
        });
        app.MapPut(Rooms + "{id}", async (string id, HttpRequest r) =>
        {
            var state = (await DeviceRoutes.Body(r))?["roomCompensation"]?["state"]?["state"]?.GetValue<string>();
            lock (p.Gate)
            {
                if (!p.Rooms.ContainsKey(id)) return Results.NotFound();
                if (state != "measuring" || p.RoomStates.GetValueOrDefault(id) != "init") return DeviceRoutes.Error(409, "conflict", "only a new room compensation can start measuring");
                p.RoomStates[id] = state;
            }
            _ = Task.Run(async () =>
            {
                foreach (var next in new[] { "measuring", "measured", "complete" })
                {
                    lock (p.Gate)
                    {
                        if (next == "complete") p.RoomStates.Remove(id);
                        else p.RoomStates[id] = next;
                    }
                    p.Raise("SOUND_ROOM_COMPENSATION_STATE", new JsonObject { ["id"] = id, ["stateInfo"] = new JsonObject { ["state"] = next } });
                    await Task.Delay(700);
                }
            });
            return Results.Ok();
        });
        app.MapDelete(Rooms + "{id}", (string id) =>
        {
            lock (p.Gate)
            {
                if (!p.Rooms.Remove(id)) return Results.NotFound();
                p.RoomStates.Remove(id);
                if (p.ActiveRoom == id) p.ActiveRoom = null;
            }
            return Results.Ok();
        });
    }

    static JsonObject AdjustmentBody(Product p) => new()
    {
        ["bass"] = p.Bass,
        ["treble"] = p.Treble,
        ["loudness"] = p.Loudness,
        ["ecomode"] = p.EcoMode,
        ["_capabilities"] = new JsonObject
        {
            ["editable"] = new JsonArray("bass", "treble", "loudness", "ecomode"),
            ["range"] = new JsonObject { ["bass"] = new JsonArray(Range(-6, 6)), ["treble"] = new JsonArray(Range(-6, 6)) }
        },
        ["_links"] = Links(("/relation/modify", Adjustment), ("/relation/reset", Adjustment + "reset"))
    };
}
