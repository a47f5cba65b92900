// Stand-in for a Mozart product: speaker link (a stereo pair). Its peers are the products it sees on the
// network (--peers, their addresses; each one's serial is what its own product info says). A product told it
// is primary lists as its secondaries the peers whose role says they are secondary to it, watches them while
// it is primary and tells a change as the "secondariesList" notification; its association reads stereo
// once it has a secondary. From software 3.4 the app pairs through the primary's association: told stereo, it
// tells the secondary its role (as the app tells each one before); told standalone, its secondaries stand alone again.
// The test sounds and the demo music a pair plays are kept as played (uri source,
// overlay).
using System.Text.Json.Nodes;

namespace MozartProduct
{
    /// <summary>The product's speaker-link role, channel and the primary it is secondary to.</summary>
    public class SpeakerLink
    {
        public string Role { get; set; } = "none";
        public string Channel { get; set; } = "all";
        public string Primary { get; set; }
        /// <summary>The secondaries last seen while primary: serial and address.</summary>
        public List<(string Serial, string Address)> Secondaries { get; set; } = new();
        public string UriSource { get; set; }
        public bool UriRepeat { get; set; }
        public string OverlayUri { get; set; }
    }

    public static partial class Routes
    {
        static readonly HttpClient PeerClient = new() { Timeout = TimeSpan.FromSeconds(2) };

        static void MapSpeakerLink(RouteGroupBuilder api, Product p)
        {
            var link = p.Link;
            api.MapGet("speakerlink/peers", async () => Json(new JsonArray((await SeenPeers(p))
                .Select(x => (JsonNode)new JsonObject { ["serialNumber"] = x.Info["production"]?["serialNumber"]?.DeepClone(), ["ipAddress"] = x.Address }).ToArray())));

            api.MapGet("speakerlink/role", () => Locked(p, () => Json(new JsonObject { ["role"] = link.Role, ["channel"] = link.Channel, ["primary"] = link.Primary })));

            api.MapPut("speakerlink/role", (JsonObject body) => Locked(p, () =>
            {
                var role = (string)body["role"] ?? "none";
                if (role is not ("none" or "primary" or "secondary") || (role == "secondary" && string.IsNullOrEmpty((string)body["primary"])))
                {
                    return Error(StatusCodes.Status400BadRequest, "invalidRole", "A role is none, primary or secondary (with the primary's serial)");
                }
                SetRole(p, role, (string)body["channel"], (string)body["primary"]);
                return Json(new JsonObject());
            }));

            // The pairing from software 3.4 on: the primary is told the association and tells its secondary (stereo) its role,
            // or its secondaries that they stand alone again (standalone).
            api.MapPut("change/speakerlink/association", async (JsonObject body) =>
            {
                var stereo = (string)body["type"] == "stereo";
                List<string> others;
                lock (p)
                {
                    others = stereo ? new() { (string)body["secondary"]?["ipAddress"] } : link.Secondaries.Select(s => s.Address).ToList();
                }
                foreach (var address in others)
                {
                    await PeerSend(HttpMethod.Put, address, "speakerlink/role", stereo
                        ? new JsonObject { ["role"] = "secondary", ["channel"] = body["secondary"]["channel"]?.DeepClone(), ["primary"] = p.Options.Serial }
                        : new JsonObject { ["role"] = "none" });
                }
                lock (p)
                {
                    SetRole(p, stereo ? "primary" : "none", (string)body["primary"]?["channel"], null);
                    if (stereo)
                    {
                        link.Secondaries = new() { ((string)body["secondary"]["serialNumber"], others[0]) };
                        p.Notify("WebSocketEventNotification", new JsonObject { ["value"] = "secondariesList" });
                    }
                }
                return Json(new JsonObject());
            });

            api.MapGet("speakerlink/channel", () => Locked(p, () => Json(new JsonObject { ["channel"] = link.Channel })));

            api.MapPut("speakerlink/channel", (JsonObject body) => Locked(p, () =>
            {
                link.Channel = (string)body["channel"] ?? link.Channel;
                return Ok();
            }));

            api.MapGet("speakerlink/secondaries", () => Locked(p, () =>
                Json(new JsonArray(link.Secondaries.Select(s => (JsonNode)new JsonObject { ["serialNumber"] = s.Serial, ["baseUrl"] = s.Address }).ToArray()))));

            api.MapGet("speakerlink/association", () => Locked(p, () => Json(link switch
            {
                { Role: "primary", Secondaries.Count: > 0 } => new JsonObject
                {
                    ["type"] = "stereo", ["name"] = p.FriendlyName, ["primary"] = new JsonObject { ["channel"] = link.Channel },
                    ["secondary"] = new JsonObject { ["serialNumber"] = link.Secondaries[0].Serial, ["ipAddress"] = link.Secondaries[0].Address },
                },
                { Role: "secondary" } => new JsonObject { ["type"] = "secondary" },
                _ => new JsonObject { ["type"] = "standalone" },
            })));

            api.MapGet("speakerlink/protocol/version", () => Json(new JsonObject { ["protocolVersion"] = 1, ["minimumProtocolVersion"] = 1 }));

            api.MapPost("uri/source", (JsonObject body) => Locked(p, () =>
            {
                link.UriSource = (string)body["location"];
                p.PlaybackState = "play";
                return Ok();
            }));

            api.MapPost("uri/repeat", (JsonObject body) => Locked(p, () =>
            {
                link.UriRepeat = (bool?)body["repeat"] ?? false;
                return Ok();
            }));

            api.MapPost("overlay/play", (JsonObject body) => Locked(p, () =>
            {
                link.OverlayUri = (string)body["uri"]?["location"];
                return Ok();
            }));
        }

        static void SetRole(Product p, string role, string channel, string primary)
        {
            var link = p.Link;
            var wasPrimary = link.Role == "primary";
            (link.Role, link.Channel, link.Primary) = (role, role == "none" ? "all" : channel ?? "all", role == "secondary" ? primary : null);
            if (role != "primary")
            {
                link.Secondaries = new();
            }
            else if (!wasPrimary)
            {
                _ = WatchSecondariesAsync(p);
            }
        }

        /// <summary>While primary, reads its peers' roles once a second; the peers secondary to it are its secondaries.</summary>
        static async Task WatchSecondariesAsync(Product p)
        {
            while (true)
            {
                var roles = await Task.WhenAll(p.Options.Peers.Select(async address => (address, role: await PeerGet(address, "speakerlink/role"), info: await PeerGet(address, "product/info"))));
                lock (p)
                {
                    if (p.Link.Role != "primary")
                    {
                        return;
                    }
                    var secondaries = roles.Where(r => (string)r.role?["role"] == "secondary" && (string)r.role["primary"] == p.Options.Serial && r.info != null)
                        .Select(r => ((string)r.info["production"]?["serialNumber"], r.address)).ToList();
                    if (!secondaries.SequenceEqual(p.Link.Secondaries))
                    {
                        p.Link.Secondaries = secondaries;
                        p.Notify("WebSocketEventNotification", new JsonObject { ["value"] = "secondariesList" });
                    }
                }
                await Task.Delay(1000);
            }
        }

        /// <summary>The products it sees (--peers) that answer, each with its product info.</summary>
        static async Task<(string Address, JsonNode Info)[]> SeenPeers(Product p) =>
            (await Task.WhenAll(p.Options.Peers.Select(async address => (address, info: await PeerGet(address, "product/info"))))).Where(x => x.info != null).ToArray();

        /// <summary>Tells a peer something; one that does not answer is let be.</summary>
        static async Task PeerSend(HttpMethod method, string address, string path, JsonObject body = null)
        {
            try
            {
                await PeerClient.SendAsync(new HttpRequestMessage(method, $"http://{address}/api/v1/{path}") { Content = body == null ? null : new StringContent(body.ToJsonString(), System.Text.Encoding.UTF8, "application/json") });
            }
            catch (Exception e) when (e is HttpRequestException or TaskCanceledException)
            {
            }
        }

        static async Task<JsonNode> PeerGet(string address, string path)
        {
            try
            {
                return JsonNode.Parse(await PeerClient.GetStringAsync($"http://{address}/api/v1/{path}"));
            }
            catch (Exception e) when (e is HttpRequestException or TaskCanceledException)
            {
                return null;
            }
        }
    }
}
