// Stand-in for a Mozart product: multiroom (the product leads others that listen to it, or joins
// another's experience; its peers are the products it sees, --peers, as for a speaker link) and its speaker groups.
using System.Text.Json.Nodes;

namespace MozartProduct
{
    public static partial class Routes
    {
        static void MapMultiroom(RouteGroupBuilder api, Product p)
        {
            api.MapGet("dranolor/enabled", () => Locked(p, () => Json(new JsonObject { ["enabled"] = p.MultiroomEnabled })));

            api.MapPut("dranolor/enabled", (JsonObject body) => Locked(p, () =>
            {
                p.MultiroomEnabled = (bool?)body["enabled"] ?? p.MultiroomEnabled;
                return Ok();
            }));

            api.MapGet("dranolor/latency", () => Locked(p, () => Json(new JsonObject { ["wiredMs"] = p.WiredLatency, ["wirelessMs"] = p.WirelessLatency })));

            api.MapPut("dranolor/latency", (JsonObject body) => Locked(p, () =>
            {
                if ((int?)body["wiredMs"] is not (>= 0 and <= 1000) || (int?)body["wirelessMs"] is not (>= 0 and <= 1000))
                {
                    return Error(StatusCodes.Status400BadRequest, "invalidLatency", "Latencies lie in 0..1000 ms");
                }
                (p.WiredLatency, p.WirelessLatency) = ((int)body["wiredMs"], (int)body["wirelessMs"]);
                return Ok();
            }));

            api.MapGet("dranolor/airplay", () => Locked(p, () => Json(new JsonObject { ["allowed"] = p.AirplayAllowed })));

            api.MapPut("dranolor/airplay", (JsonObject body) => Locked(p, () =>
            {
                p.AirplayAllowed = (bool?)body["allowed"] ?? p.AirplayAllowed;
                return Ok();
            }));

            api.MapGet("dranolor/listeners", () => Locked(p, () => Json(new JsonArray(p.Listeners.Select(j => (JsonNode)new JsonObject { ["jid"] = j }).ToArray()))));

            // The products it sees (--peers) that are up, by the JabberId each one's product info gives.
            foreach (var peers in new[] { "dranolor/peers", "dranolor/available/listeners" })
            {
                api.MapGet(peers, async () => Json(new JsonArray((await SeenPeers(p)).Select(x => (JsonNode)new JsonObject { ["jid"] = Jid(x.Info) }).ToArray())));
            }

            api.MapGet("dranolor/audio/leader", () => Locked(p, () => p.Leader == null
                ? Error(StatusCodes.Status404NotFound, "noLeader", "Not listening to another product")
                : Json(new JsonObject { ["jid"] = p.Leader })));

            // Expanding to a product: it listens to this one; the one among the peers it sees is told to join.
            api.MapPost("dranolor/expand/{jabberId}", async (string jabberId) =>
            {
                lock (p)
                {
                    if (!p.MultiroomEnabled || jabberId == p.JabberId)
                    {
                        return Error(StatusCodes.Status409Conflict, "cannotExpand", "Multiroom is off, or that is this product");
                    }
                    if (!p.Listeners.Contains(jabberId))
                    {
                        p.Listeners.Add(jabberId);
                    }
                }
                await TellPeer(p, jabberId, HttpMethod.Post, $"join/dranolor/peer/{p.JabberId}");
                p.Notify("WebSocketEventDranolorJoinResult", new JsonObject { ["jid"] = jabberId, ["requestID"] = Guid.NewGuid().ToString(), ["status"] = "joined", ["type"] = "expand", ["error"] = "ok" });
                p.Notify("WebSocketEventNotification", new JsonObject { ["value"] = "dranolorListeners" });
                return Ok();
            });

            // Taking a listener back: it is told to leave.
            api.MapPost("dranolor/unexpand/{jabberId}", async (string jabberId) =>
            {
                lock (p)
                {
                    if (!p.Listeners.Remove(jabberId))
                    {
                        return Error(StatusCodes.Status404NotFound, "notListening", $"{jabberId} does not listen");
                    }
                }
                await TellPeer(p, jabberId, HttpMethod.Post, "dranolor/leave");
                p.Notify("WebSocketEventNotification", new JsonObject { ["value"] = "dranolorListeners" });
                return Ok();
            });

            // Joining another product's experience: this one plays what the leader plays.
            api.MapPost("join/dranolor/peer/{jabberId}", (string jabberId) => Locked(p, () =>
            {
                if (!p.MultiroomEnabled || jabberId == p.JabberId)
                {
                    return Error(StatusCodes.Status409Conflict, "cannotJoin", "Multiroom is off, or that is this product");
                }
                return Join(p, jabberId);
            }));

            api.MapPost("join/latest/dranolor/experience", () => Locked(p, () => p.Leader == null
                ? Error(StatusCodes.Status404NotFound, "noExperience", "No experience to join")
                : Join(p, p.Leader)));

            // Leaving: the leader it listened to lets it go.
            api.MapPost("dranolor/leave", async () =>
            {
                string leader;
                lock (p)
                {
                    (leader, p.Leader) = (p.Leader, null);
                    p.ActiveSourceId = p.Sources[0]["id"].ToString();
                    p.Notify("WebSocketEventSourceChange", p.ActiveSource());
                    SetPlayback(p, "stopped");
                }
                if (leader != null)
                {
                    await TellPeer(p, leader, HttpMethod.Post, $"dranolor/unexpand/{p.JabberId}");
                }
                return Ok();
            });

            api.MapGet("speakergroups", () => Locked(p, () => Json(new JsonObject { ["items"] = new JsonArray(p.SpeakerGroups.Select(g => (JsonNode)Overview(g)).ToArray()) })));

            api.MapGet("speakergroup/active", () => Locked(p, () => Json(Overview(p.SpeakerGroups.First(g => g["id"].ToString() == p.ActiveSpeakerGroupId)))));

            api.MapGet("speakergroup/{id:guid}", (Guid id, bool? includeDetails) => Locked(p, () => WithGroup(p, id, Json)));

            api.MapPost("speakergroup", (JsonObject group) => Locked(p, () =>
            {
                group["id"] = Guid.NewGuid().ToString();
                group["isDeleteable"] = true;
                group["items"] ??= new JsonArray();
                p.SpeakerGroups.Add(group);
                return Json(group);
            }));

            api.MapPut("modify/speakergroup/{id:guid}", (Guid id, JsonObject changes) => Locked(p, () => WithGroup(p, id, group =>
            {
                foreach (var (key, value) in changes.Where(c => c.Key is not ("id" or "isDeleteable")).ToList())
                {
                    group[key] = value?.DeepClone();
                }
                return Ok();
            })));

            api.MapDelete("speakergroup/{id:guid}", (Guid id) => Locked(p, () => WithGroup(p, id, group =>
            {
                if (group["isDeleteable"]?.GetValue<bool>() != true)
                {
                    return Error(StatusCodes.Status409Conflict, "cannotDelete", "The group is built in");
                }
                p.SpeakerGroups.Remove(group);
                // The active group deleted (as a listening position's delete does), the built-in "Default" group becomes active.
                if (id.ToString() == p.ActiveSpeakerGroupId)
                {
                    p.ActiveSpeakerGroupId = p.SpeakerGroups[0]["id"].ToString();
                    p.Notify("WebSocketEventActiveSpeakerGroup", Overview(p.SpeakerGroups[0]));
                }
                return Ok();
            })));

            api.MapPost("speakergroup/activate/{id:guid}", (Guid id) => Locked(p, () => WithGroup(p, id, group =>
            {
                p.ActiveSpeakerGroupId = id.ToString();
                p.Notify("WebSocketEventActiveSpeakerGroup", Overview(group));
                return Ok();
            })));
        }

        static IResult Join(Product p, string leader)
        {
            p.Leader = leader;
            p.Sources.RemoveAll(s => s["id"].ToString() == "dranolor");
            p.Sources.Add(new JsonObject { ["id"] = "dranolor", ["name"] = "Multiroom", ["type"] = new JsonObject { ["value"] = "dranolor" }, ["isEnabled"] = false });
            p.ActiveSourceId = "dranolor";
            p.Notify("WebSocketEventSourceChange", p.ActiveSource());
            var request = Guid.NewGuid().ToString();
            p.Notify("WebSocketEventDranolorJoinResult", new JsonObject { ["jid"] = leader, ["requestID"] = request, ["status"] = "joined", ["type"] = "join", ["error"] = "ok" });
            return Json(new JsonObject { ["requestID"] = request });
        }

        static string Jid(JsonNode info) => Product.Jid(info["production"]["typeNumber"].ToString(), info["production"]["itemNumber"].ToString(), info["production"]["serialNumber"].ToString());

        /// <summary>Tells the peer it sees with this JabberId; one it does not see is let be.</summary>
        static async Task TellPeer(Product p, string jabberId, HttpMethod method, string path)
        {
            if ((await SeenPeers(p)).FirstOrDefault(x => Jid(x.Info) == jabberId).Address is { } address)
            {
                await PeerSend(method, address, path);
            }
        }

        static JsonObject Overview(JsonObject group) => new()
        {
            ["id"] = group["id"]?.DeepClone(),
            ["friendlyName"] = group["friendlyName"]?.DeepClone(),
            ["isDeleteable"] = group["isDeleteable"]?.DeepClone(),
        };

        static IResult WithGroup(Product p, Guid id, Func<JsonObject, IResult> handler) =>
            p.SpeakerGroups.FirstOrDefault(g => g["id"].ToString() == id.ToString()) is { } group
                ? handler(group)
                : Error(StatusCodes.Status404NotFound, "unknownSpeakerGroup", $"No speaker group {id}");
    }
}
