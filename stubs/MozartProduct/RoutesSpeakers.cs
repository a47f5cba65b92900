// Stand-in for a Mozart product: the speakers it drives (connected speakers): its Power Link outputs, online
// where a speaker is plugged in (--powerlink), each with the type of speaker the user named for it (none until then), the speaker types it supports, the
// identification sound and forced-on outputs. A change is told as the "outputsChanged" notification.
using System.Text.Json.Nodes;

namespace MozartProduct
{
    public static partial class Routes
    {
        static void MapSpeakers(RouteGroupBuilder api, Product p)
        {
            api.MapGet("speakers", (bool? showAll) => Locked(p, () =>
                Json(new JsonObject { ["items"] = Array(p.Speakers.Where(s => showAll == true || (string)s["status"] == "online" || !string.IsNullOrEmpty((string)s["type"]))) })));

            api.MapGet("supported/speakers", () => Json(new JsonObject { ["items"] = new JsonArray(Product.SupportedSpeakers.Select(s => (JsonNode)s).ToArray()) }));

            api.MapPut("modify/speaker/{channelId}", (string channelId, JsonObject body) => Locked(p, () => WithSpeaker(p, channelId, speaker =>
            {
                var type = (string)body["type"] ?? "";
                if (type.Length > 0 && !Product.SupportedSpeakers.Contains(type))
                {
                    return Error(StatusCodes.Status400BadRequest, "unsupportedSpeaker", $"{type} is not a speaker this product drives");
                }
                speaker["type"] = type.Length > 0 ? type : null;
                return OutputsChanged(p);
            })));

            // A removed speaker is forgotten: its output is free again.
            api.MapDelete("speaker/{channelId}", (string channelId) => Locked(p, () => WithSpeaker(p, channelId, speaker =>
            {
                speaker["type"] = null;
                return OutputsChanged(p);
            })));

            api.MapDelete("multiple/speakers", ([Microsoft.AspNetCore.Mvc.FromBody] List<string> ids) => Locked(p, () =>
            {
                foreach (var speaker in p.Speakers.Where(s => ids.Contains((string)s["id"])))
                {
                    speaker["type"] = null;
                }
                return OutputsChanged(p);
            }));

            api.MapPost("play/identification/sound/{channelId}", (string channelId, JsonObject body) => Locked(p, () => WithSpeaker(p, channelId, speaker =>
            {
                p.IdentifyingChannel = (bool?)body["enabled"] == true ? channelId : p.IdentifyingChannel == channelId ? null : p.IdentifyingChannel;
                return Ok();
            })));

            api.MapPost("force/outputs/on", (JsonObject body) => Locked(p, () =>
            {
                p.OutputsForcedOn = (bool?)body["enabled"] ?? false;
                return Ok();
            }));
        }

        static IResult OutputsChanged(Product p)
        {
            p.Notify("WebSocketEventNotification", new JsonObject { ["value"] = "outputsChanged" });
            return Ok();
        }

        static IResult WithSpeaker(Product p, string channelId, Func<JsonObject, IResult> handler) =>
            p.Speakers.FirstOrDefault(s => (string)s["id"] == channelId) is { } speaker
                ? handler(speaker)
                : Error(StatusCodes.Status404NotFound, "unknownChannel", $"No speaker output {channelId}");
    }
}
