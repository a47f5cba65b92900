// Stand-in for a Mozart product: the remote's menu (MozartRemoteMenuItem by id), a tree of items linked by
// parentMenuItemId, firstChildMenuItemId and nextSiblingMenuItemId. It starts with the "TV", "MUSIC" (a button a source)
// and "ListeningPosition" menus (Product.cs); an added item goes last under its parent (a button for one scene takes that
// scene's id), a deleted one leaves its siblings linked, a moved one goes under its new parent before the item named, a
// modify replaces the item's content in place, a triggered one starts its source. A change is told as "remoteMenuChanged".
// Also the Bluetooth remotes paired with the product.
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
                    return Json(Map(p.RemoteMenu));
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
                var item = new JsonObject { ["id"] = id, ["label"] = label, ["disabled"] = false, ["available"] = true, ["parentMenuItemId"] = parent, ["actionList"] = new JsonArray(), ["sceneList"] = new JsonArray(scenes.Select(s => (JsonNode)s).ToArray()) };
                if (last != null)
                {
                    last["nextSiblingMenuItemId"] = id;
                }
                else if (parent != null)
                {
                    p.RemoteMenu[parent]["firstChildMenuItemId"] = id;
                }
                p.RemoteMenu[id] = item;
                MenuChanged(p);
                return Json(item);
            }));

            api.MapDelete("remote/item/{id:guid}", (Guid id) => Locked(p, () =>
            {
                if (!p.RemoteMenu.Remove(id.ToString(), out var item))
                {
                    return Error(StatusCodes.Status404NotFound, "unknownRemoteItem", $"No remote item {id}");
                }
                // Its children go with it.
                Unlink(p, item);
                foreach (var child in p.RemoteMenu.Where(kv => Link(kv.Value["parentMenuItemId"]) == id.ToString()).Select(kv => kv.Key).ToList())
                {
                    p.RemoteMenu.Remove(child);
                }
                MenuChanged(p);
                return Ok();
            }));

            // A move puts the item under parentGuid (the top level without one) before nextGuid (last without one).
            api.MapPost("remote/move/{id:guid}", (Guid id, Guid? parentGuid, Guid? nextGuid) => Locked(p, () =>
            {
                var (parent, next) = (parentGuid?.ToString(), nextGuid?.ToString());
                if (!p.RemoteMenu.TryGetValue(id.ToString(), out var item) || parent != null && !p.RemoteMenu.ContainsKey(parent))
                {
                    return Error(StatusCodes.Status404NotFound, "unknownRemoteItem", $"No remote item {id} or {parent}");
                }
                if (parent == id.ToString() || next != null && (next == id.ToString() || !p.RemoteMenu.TryGetValue(next, out var after) || Link(after["parentMenuItemId"]) != parent))
                {
                    return Error(StatusCodes.Status400BadRequest, "invalidMove", $"Cannot put {id} under {parent} before {next}");
                }
                Unlink(p, item);
                (item["parentMenuItemId"], item["nextSiblingMenuItemId"]) = (parent, next);
                var before = p.RemoteMenu.Values.FirstOrDefault(i => i != item && Link(i["parentMenuItemId"]) == parent && Link(i["nextSiblingMenuItemId"]) == next);
                if (before != null)
                {
                    before["nextSiblingMenuItemId"] = id.ToString();
                }
                else if (parent != null)
                {
                    p.RemoteMenu[parent]["firstChildMenuItemId"] = id.ToString();
                }
                MenuChanged(p);
                return Ok();
            }));

            // Running a button runs its first action that names a source: activateSource's source, triggerContent's content.
            api.MapPost("remote/trigger/{id:guid}", (Guid id) => Locked(p, () =>
            {
                var actions = p.RemoteMenu.GetValueOrDefault(id.ToString())?["actionList"] as JsonArray ?? new JsonArray();
                var source = actions.Select(a => (string)a["source"]?["value"] ?? (string)a["contentId"]).FirstOrDefault(s => !string.IsNullOrEmpty(s));
                return source is null ? Error(StatusCodes.Status400BadRequest, "noSource", $"Remote item {id} starts no source") : SetSource(p, source);
            }));

            api.MapGet("bluetooth/remotes", () => Locked(p, () => Json(new JsonObject { ["items"] = Array(p.Remotes) })));

            api.MapDelete("bluetooth/remote/{address}", (string address) => Locked(p, () =>
                p.Remotes.RemoveAll(r => r["address"].ToString() == address) > 0 ? Ok() : Error(StatusCodes.Status404NotFound, "unknownRemote", $"No remote {address}")));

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
                MenuChanged(p);
                return Json(item);
            }));
        }

        static void MenuChanged(Product p) => p.Notify("WebSocketEventNotification", new JsonObject { ["value"] = "remoteMenuChanged" });

        /// <summary>Takes an item out of its place: whatever pointed at it points at the item after it.</summary>
        static void Unlink(Product p, JsonObject item)
        {
            foreach (var other in p.RemoteMenu.Values.Where(i => i != item))
            {
                foreach (var link in new[] { "nextSiblingMenuItemId", "firstChildMenuItemId" }.Where(l => Link(other[l]) == Link(item["id"])))
                {
                    other[link] = item["nextSiblingMenuItemId"]?.DeepClone();
                }
            }
        }

        /// <summary>An item's link (a Guid in any spelling) as the menu's key, null for none.</summary>
        static string Link(JsonNode node) => Guid.TryParse(node?.ToString(), out var id) ? id.ToString() : null;
    }
}
