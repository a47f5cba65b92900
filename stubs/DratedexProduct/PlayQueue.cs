// Stand-in for a Dratedex "BNR" product: its play queue (RalvinexZone/Zone/PlayQueue). Items are kept
// as the app sends them, each given an id and its links; the play pointer picks the item playing and
// raises the now-playing notifications (a track's as stored music, a station's as net radio).
using System.Text.Json.Nodes;

namespace DratedexProduct;

public static class PlayQueue
{
    const string Path = Zone.Root + "PlayQueue/";

    static JsonObject Links(params (string Rel, string Href)[] links)
    {
        var o = new JsonObject();
        foreach (var (rel, href) in links) o[rel] = new JsonObject { ["href"] = href };
        return o;
    }

    public static void Map(WebApplication app, Product p)
    {
        app.MapGet(Path, (int? offset, int? count) =>
        {
            lock (p.Gate)
            {
                int total = p.Queue.Count;
                int start = Math.Clamp((offset ?? 0) < 0 ? PlayingIndex(p) + offset.Value : offset ?? 0, 0, total);
                var items = p.Queue.Skip(start).Take(Math.Max(count ?? total, 0)).Select(i => i.DeepClone()).ToArray();
                return DeviceRoutes.Json(new JsonObject
                {
                    ["playQueue"] = new JsonObject
                    {
                        ["id"] = "pq-" + p.Serial,
                        ["offset"] = start,
                        ["count"] = items.Length,
                        ["startOffset"] = start,
                        ["total"] = total,
                        ["playNowId"] = p.PlayNowId,
                        ["random"] = "off",
                        ["repeat"] = "off",
                        ["revision"] = p.QueueRevision,
                        ["playQueueItem"] = new JsonArray(items),
                        ["_links"] = Links(("/relation/modify", Path), ("/relation/playpointer", Path + "PlayPointer"))
                    }
                });
            }
        });

        // Add: "instantplay" plays the first added item at once; "id" puts them after that item.
        app.MapPost(Path, async (HttpRequest r) =>
        {
            var body = await DeviceRoutes.Body(r);
            var sent = body?["playQueueItem"];
            var added = sent is JsonArray many ? many.Select(n => n as JsonObject).ToList() : [sent as JsonObject];
            if (added.Count == 0 || added.Any(i => i == null)) return Results.BadRequest();
            string after = r.Query["id"];
            bool instant = r.Query.ContainsKey("instantplay");
            string first;
            lock (p.Gate)
            {
                int at = after != null ? p.Queue.FindIndex(i => (string)i["id"] == after) + 1 : p.Queue.Count;
                if (at <= 0 && after != null) at = p.Queue.Count;
                var items = added.Select(i => Item(p, (JsonObject)i.DeepClone())).ToList();
                p.Queue.InsertRange(at, items);
                first = (string)items[0]["id"];
                p.QueueRevision++;
            }
            p.Raise("PLAY_QUEUE_CHANGED", new JsonObject { ["playQueueId"] = "pq-" + p.Serial, ["revision"] = p.QueueRevision });
            if (instant || p.PlayNowId == null) Play(p, first);
            return DeviceRoutes.Json(new JsonObject { ["playQueueItem"] = new JsonObject { ["id"] = first } });
        });

        app.MapDelete(Path, () =>
        {
            lock (p.Gate) { p.Queue.Clear(); p.PlayNowId = null; p.PlayState = "stop"; p.QueueRevision++; }
            p.Raise("PLAY_QUEUE_CHANGED", new JsonObject { ["playQueueId"] = "pq-" + p.Serial, ["revision"] = p.QueueRevision });
            p.Raise("NOW_PLAYING_ENDED", new JsonObject());
            return Results.Ok();
        });

        app.MapDelete(Path + "{id}", (string id) =>
        {
            lock (p.Gate)
            {
                if (p.Queue.RemoveAll(i => (string)i["id"] == id) == 0) return Results.NotFound();
                p.QueueRevision++;
            }
            p.Raise("PLAY_QUEUE_CHANGED", new JsonObject { ["playQueueId"] = "pq-" + p.Serial, ["revision"] = p.QueueRevision });
            return Results.Ok();
        });

        app.MapGet(Path + "PlayPointer", () => DeviceRoutes.Json(new JsonObject
        {
            ["playPointer"] = new JsonObject { ["playQueueItemId"] = p.PlayNowId, ["position"] = p.Position }
        }));
        app.MapPost(Path + "PlayPointer", async (HttpRequest r) =>
        {
            var id = (await DeviceRoutes.Body(r))?["playPointer"]?["playQueueItemId"]?.GetValue<string>();
            if (id == null || p.Queue.All(i => (string)i["id"] != id)) return Results.NotFound();
            Play(p, id);
            return Results.Ok();
        });
    }

    static JsonObject Item(Product p, JsonObject item)
    {
        var id = "pqi-" + p.NextQueueItem++;
        item["id"] = id;
        item["behaviour"] ??= "planned";
        item["_links"] = Links(("self", Path + id), ("/relation/delete", Path + id));
        return item;
    }

    static int PlayingIndex(Product p) => Math.Max(p.Queue.FindIndex(i => (string)i["id"] == p.PlayNowId), 0);

    public static void Step(Product p, int by)
    {
        if (p.Queue.Count == 0) return;
        var next = Math.Clamp(PlayingIndex(p) + by, 0, p.Queue.Count - 1);
        var id = (string)p.Queue[next]["id"];
        Task.Run(() => Play(p, id));
    }

    public static void Play(Product p, string id)
    {
        JsonObject item;
        lock (p.Gate)
        {
            item = p.Queue.FirstOrDefault(i => (string)i["id"] == id);
            if (item == null) return;
            p.PlayNowId = id;
            p.Position = 0;
            p.PlayState = "play";
            p.PowerState = "on";
            var music = p.Sources.FirstOrDefault(s => s.Category == "MUSIC");
            p.ActiveSource ??= music?.Id;
        }
        var track = item["track"];
        // A station is told as net radio: its id, name and what it plays now.
        if (item["station"] is JsonObject station)
            p.Raise("NOW_PLAYING_NET_RADIO", new JsonObject
            {
                ["playQueueItemId"] = id,
                ["stationId"] = station["id"]?.DeepClone(),
                ["name"] = station["name"]?.DeepClone(),
                ["liveDescription"] = station["liveDescription"]?.DeepClone(),
            });
        else p.Raise("NOW_PLAYING_STORED_MUSIC", new JsonObject
        {
            ["playQueueItemId"] = id,
            ["trackId"] = track?["id"]?.DeepClone(),
            ["name"] = (track?["name"] ?? item["name"])?.DeepClone(),
            ["duration"] = track?["duration"]?.DeepClone(),
            ["artist"] = ((track?["artist"] as JsonArray)?.FirstOrDefault()?["name"] ?? (track?["artist"] as JsonObject)?["name"])?.DeepClone(),
            ["album"] = track?["album"]?["name"]?.DeepClone(),
        });
        p.Raise("PROGRESS_INFORMATION", new JsonObject { ["playQueueItemId"] = id, ["state"] = "play", ["position"] = 0, ["seekSupported"] = true });
    }
}
