// Stand-in for a Mozart product: playback, the play queue and its settings, presets and radio.
using System.Text.Json.Nodes;

namespace MozartProduct
{
    public static partial class Routes
    {
        static void MapPlayback(RouteGroupBuilder api, Product p)
        {
            api.MapGet("playback/state", () => Locked(p, () => Json(p.Playback())));

            api.MapPost("playback/command", (string cmd) => Locked(p, () =>
            {
                switch (cmd)
                {
                    case "play" when p.Queue.Count == 0:
                        return Error(StatusCodes.Status409Conflict, "emptyQueue", "Nothing to play");
                    case "play":
                        p.QueuePosition = Math.Max(p.QueuePosition, 0);
                        return Play(p);
                    case "pause":
                    case "stop":
                        SetPlayback(p, cmd == "pause" ? "paused" : "stopped");
                        return Ok();
                    case "skip":
                    case "prev":
                        int next = p.QueuePosition + (cmd == "skip" ? 1 : -1);
                        if (next < 0 || next >= p.Queue.Count)
                        {
                            return Error(StatusCodes.Status409Conflict, "endOfQueue", "No track there");
                        }
                        p.QueuePosition = next;
                        p.Progress = 0;
                        return Play(p);
                    default:
                        return Error(StatusCodes.Status400BadRequest, "invalidCommand", $"No command {cmd}");
                }
            }));

            api.MapPost("seek/to/position", (int value) => Locked(p, () =>
            {
                p.Progress = Math.Max(0, value);
                p.Notify("WebSocketEventPlaybackProgress", new JsonObject { ["progress"] = p.Progress });
                return Ok();
            }));

            api.MapGet("pq/items", (int? count, bool? details, Guid? afterId) => Locked(p, () =>
            {
                int start = afterId is { } after ? p.Queue.FindIndex(i => i["id"].ToString() == after.ToString()) + 1 : 0;
                return Json(new JsonObject { ["items"] = Array(p.Queue.Skip(start).Take(count ?? int.MaxValue)) });
            }));

            api.MapGet("count/queue", () => Locked(p, () => Json(new JsonObject { ["count"] = p.Queue.Count })));

            // The item goes in at its index (else last); startNowFromPosition plays the queue from that place now.
            api.MapPost("add/to/queue", (JsonObject item) => Locked(p, () =>
            {
                if (string.IsNullOrEmpty(item["uri"]?.ToString()))
                {
                    return Error(StatusCodes.Status400BadRequest, "invalidQueueItem", "A queue item needs a uri");
                }
                item["id"] = Guid.NewGuid().ToString();
                item["metadata"] ??= new JsonObject { ["title"] = item["title"]?.DeepClone() ?? item["uri"].ToString(), ["artistName"] = item["artistName"]?.DeepClone() };
                int index = Math.Clamp((int?)item["index"] ?? p.Queue.Count, 0, p.Queue.Count);
                p.Queue.Insert(index, item);
                if (p.QueuePosition >= index)
                {
                    p.QueuePosition++;
                }
                Renumber(p);
                if ((int?)item["startNowFromPosition"] is int start && start >= 0 && start < p.Queue.Count)
                {
                    p.QueuePosition = start;
                    p.Progress = 0;
                    return Play(p);
                }
                return Ok();
            }));

            api.MapPost("clear/queue", () => Locked(p, () =>
            {
                p.Queue.Clear();
                p.QueuePosition = -1;
                SetPlayback(p, "stopped");
                p.Notify("WebSocketEventPlaybackMetadata", p.Metadata());
                return Ok();
            }));

            api.MapPost("start/queue", (JsonObject body) => Locked(p, () =>
            {
                int index = p.Queue.FindIndex(i => i["id"].ToString() == body["id"]?.ToString());
                if (index < 0)
                {
                    return Error(StatusCodes.Status404NotFound, "unknownQueueItem", "No such queue item");
                }
                p.QueuePosition = index;
                p.Progress = 0;
                return Play(p);
            }));

            api.MapDelete("remove/pq/element/{id}", (string id) => Locked(p, () =>
            {
                int index = p.Queue.FindIndex(i => i["id"].ToString() == id);
                if (index < 0)
                {
                    return Error(StatusCodes.Status404NotFound, "unknownQueueItem", "No such queue item");
                }
                p.Queue.RemoveAt(index);
                Renumber(p);
                if (index < p.QueuePosition || p.QueuePosition >= p.Queue.Count)
                {
                    p.QueuePosition--;
                }
                return Ok();
            }));

            api.MapPost("move/item/queue/{id}", (string id, int index) => Locked(p, () =>
            {
                int from = p.Queue.FindIndex(i => i["id"].ToString() == id);
                if (from < 0 || index < 0 || index >= p.Queue.Count)
                {
                    return Error(StatusCodes.Status404NotFound, "unknownQueueItem", "No such queue item or place");
                }
                var playing = p.QueuePosition >= 0 ? p.Queue[p.QueuePosition] : null;
                var item = p.Queue[from];
                p.Queue.RemoveAt(from);
                p.Queue.Insert(index, item);
                Renumber(p);
                p.QueuePosition = playing == null ? -1 : p.Queue.IndexOf(playing);
                return Ok();
            }));

            api.MapGet("settings/queue", () => Locked(p, () => Json(p.QueueSettings)));

            api.MapPut("settings/queue", (JsonObject settings) => Locked(p, () =>
            {
                foreach (var (key, value) in settings)
                {
                    p.QueueSettings[key] = value?.DeepClone();
                }
                return Json(p.QueueSettings);
            }));

            api.MapGet("active/content", () => Locked(p, () =>
                Json(new JsonObject { ["id"] = p.QueuePosition >= 0 ? p.Queue[p.QueuePosition]["uri"]?.DeepClone() : null })));

            // A radio station plays on its own: the queue becomes the station.
            api.MapPut("netradio/station/{radioId}", (string radioId) => Locked(p, () =>
            {
                p.Queue.Clear();
                p.Queue.Add(new JsonObject { ["id"] = Guid.NewGuid().ToString(), ["uri"] = $"netradio:{radioId}", ["provider"] = new JsonObject { ["value"] = "radio" }, ["type"] = "track", ["metadata"] = new JsonObject { ["title"] = radioId } });
                Renumber(p);
                p.QueuePosition = 0;
                p.ActiveSourceId = "netRadio";
                p.Notify("WebSocketEventSourceChange", p.ActiveSource());
                return Play(p);
            }));

            api.MapGet("presets", () => Locked(p, () => Json(new JsonObject())));
        }

        /// <summary>Plays the queue item at QueuePosition: the product wakes and tells its metadata and state.</summary>
        static IResult Play(Product p)
        {
            if (p.Power != "on")
            {
                SetPower(p, "on");
            }
            p.Notify("WebSocketEventPlaybackMetadata", p.Metadata());
            SetPlayback(p, "started");
            return Ok();
        }

        static void Renumber(Product p)
        {
            for (int i = 0; i < p.Queue.Count; i++)
            {
                p.Queue[i]["index"] = i;
            }
        }
    }
}
