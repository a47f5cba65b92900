// Stand-in for a Mozart product: the remote's menu (MozartRemoteMenuItem by id), a tree of items linked by
// parentMenuItemId, firstChildMenuItemId and nextSiblingMenuItemId. It starts with the "ListeningPosition" menu
// (Product.cs); an added item goes last under its parent (a button for one scene takes that scene's id), a deleted
// one leaves its siblings linked, a modify replaces the item's content in place. A change is told as "remoteMenuChanged".
using System.Text.Json.Nodes;

namespace MozartProduct
{
    public static partial class Routes
    {
        static void MapRemote(RouteGroupBuilder api, Product p)
        {
            api.MapGet("remote/menu", (Guid? id) => Locked(p, () =>
            {
                if (id is null)
                {
                    return Json(new JsonObject(p.RemoteMenu.Select(kv => KeyValuePair.Create(kv.Key, (JsonNode)kv.Value.DeepClone()))));
                }
                return p.RemoteMenu.TryGetValue(id.ToString(), out var item)
                    ? Json(new JsonObject { [id.ToString()] = item.DeepClone() })
                    : Error(StatusCodes.Status404NotFound, "unknownRemoteItem", $"No remote item {id}");
            }));

            api.MapPost("remote/add", (JsonObject body) => Locked(p, () =>
            {
                var parent = Link(body["parentMenuItemId"]);
                if (parent != null && !p.RemoteMenu.ContainsKey(parent))
                {
                    return Error(StatusCodes.Status404NotFound, "unknownRemoteItem", $"No remote item {parent}");
                }
                var scenes = (body["sceneList"] as JsonArray ?? new JsonArray()).Select(s => Link(s)).ToList();
                var id = scenes.Count == 1 && !p.RemoteMenu.ContainsKey(scenes[0]) ? scenes[0] : Guid.NewGuid().ToString();
                var label = (string)body["label"] ?? (scenes.Count == 1 && p.Scenes.TryGetValue(scenes[0], out var scene) ? (string)scene["label"] : "");
                var last = p.RemoteMenu.Values.FirstOrDefault(i => Link(i["parentMenuItemId"]) == parent && i["nextSiblingMenuItemId"] is null);
                var item = new JsonObject { ["id"] = id, ["label"] = label, ["disabled"] = false, ["available"] = true, ["parentMenuItemId"] = parent, ["sceneList"] = new JsonArray(scenes.Select(s => (JsonNode)s).ToArray()) };
                if (last != null)
                {
                    last["nextSiblingMenuItemId"] = id;
                }
                else if (parent != null)
                {
                    p.RemoteMenu[parent]["firstChildMenuItemId"] = id;
                }
                p.RemoteMenu[id] = item;
                p.Notify("WebSocketEventNotification", new JsonObject { ["value"] = "remoteMenuChanged" });
                return Json(item);
            }));

            api.MapDelete("remote/item/{id:guid}", (Guid id) => Locked(p, () =>
            {
                if (!p.RemoteMenu.Remove(id.ToString(), out var item))
                {
                    return Error(StatusCodes.Status404NotFound, "unknownRemoteItem", $"No remote item {id}");
                }
                // Whatever pointed at it points at the item after it; its children go with it.
                foreach (var other in p.RemoteMenu.Values)
                {
                    foreach (var link in new[] { "nextSiblingMenuItemId", "firstChildMenuItemId" }.Where(l => Link(other[l]) == id.ToString()))
                    {
                        other[link] = item["nextSiblingMenuItemId"]?.DeepClone();
                    }
                }
                foreach (var child in p.RemoteMenu.Where(kv => Link(kv.Value["parentMenuItemId"]) == id.ToString()).Select(kv => kv.Key).ToList())
                {
                    p.RemoteMenu.Remove(child);
                }
                p.Notify("WebSocketEventNotification", new JsonObject { ["value"] = "remoteMenuChanged" });
                return Ok();
            }));

            api.MapPut("remote/modify/{id:guid}", (Guid id, JsonObject item) => Locked(p, () =>
            {
                if (!p.RemoteMenu.TryGetValue(id.ToString(), out var old))
                {
                    return Error(StatusCodes.Status404NotFound, "unknownRemoteItem", $"No remote item {id}");
                }
                // Its place in the menu stays as it is.
                item["id"] = id.ToString();
                foreach (var link in new[] { "parentMenuItemId", "firstChildMenuItemId", "nextSiblingMenuItemId" })
                {
                    item[link] = old[link]?.DeepClone();
                }
                p.RemoteMenu[id.ToString()] = item;
                p.Notify("WebSocketEventNotification", new JsonObject { ["value"] = "remoteMenuChanged" });
                return Json(item);
            }));
        }

        /// <summary>An item's link (a Guid in any spelling) as the menu's key, null for none.</summary>
        static string Link(JsonNode node) => Guid.TryParse(node?.ToString(), out var id) ? id.ToString() : null;
    }
}
