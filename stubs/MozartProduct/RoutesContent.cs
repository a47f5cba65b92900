// Stand-in for a Mozart product: its content triggers (MozartContentTriggerObject by content id), one a source it keeps
// (Product.cs). A modify replaces what the user set on one (its label, actions and scenes: none where the app sends none);
// a reset takes it back to how it left the factory.
using System.Text.Json.Nodes;

namespace MozartProduct
{
    public static partial class Routes
    {
        static void MapContent(RouteGroupBuilder api, Product p)
        {
            api.MapGet("content/triggers", () => Locked(p, () =>
                Json(Map(p.ContentTriggers))));

            api.MapPut("modify/content/trigger/{uri}", (string uri, JsonObject body) => Locked(p, () =>
            {
                if (!p.ContentTriggers.TryGetValue(uri, out var trigger))
                {
                    return Error(StatusCodes.Status404NotFound, "unknownContentTrigger", $"No content trigger {uri}");
                }
                if (string.IsNullOrEmpty((string)body["label"]))
                {
                    return Error(StatusCodes.Status400BadRequest, "invalidContentTrigger", "A content trigger needs a label");
                }
                trigger["label"] = body["label"].DeepClone();
                trigger["actionList"] = body["actionList"]?.DeepClone() ?? new JsonArray();
                trigger["sceneList"] = body["sceneList"]?.DeepClone() ?? new JsonArray();
                return Ok();
            }));

            api.MapPost("reset/content/trigger/{uri}", (string uri) => Locked(p, () =>
            {
                if (!p.ContentTriggers.ContainsKey(uri))
                {
                    return Error(StatusCodes.Status404NotFound, "unknownContentTrigger", $"No content trigger {uri}");
                }
                p.ContentTriggers[uri] = Product.ContentTrigger(p.Sources.First(s => s["id"].ToString() == uri));
                return Ok();
            }));
        }
    }
}
