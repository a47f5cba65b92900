// Stand-in for a Mozart product: the remote's menu (MozartRemoteMenuItem by id): one item per listening position it
// keeps (a scene tagged "listeningposition"), under the scene's id and first labelled as it; a modify replaces the item.
using System.Text.Json.Nodes;

namespace MozartProduct
{
    public static partial class Routes
    {
        static void MapRemote(RouteGroupBuilder api, Product p)
        {
            api.MapGet("remote/menu", (Guid? id) => Locked(p, () =>
            {
                var menu = RemoteMenu(p);
                if (id is null)
                {
                    return Json(new JsonObject(menu.Select(kv => KeyValuePair.Create(kv.Key, (JsonNode)kv.Value.DeepClone()))));
                }
                return menu.TryGetValue(id.ToString(), out var item)
                    ? Json(new JsonObject { [id.ToString()] = item.DeepClone() })
                    : Error(StatusCodes.Status404NotFound, "unknownRemoteItem", $"No remote item {id}");
            }));

            api.MapPut("remote/modify/{id:guid}", (Guid id, JsonObject item) => Locked(p, () =>
            {
                if (!RemoteMenu(p).ContainsKey(id.ToString()))
                {
                    return Error(StatusCodes.Status404NotFound, "unknownRemoteItem", $"No remote item {id}");
                }
                item["id"] = id.ToString();
                p.RemoteMenu[id.ToString()] = item;
                return Json(item);
            }));
        }

        /// <summary>The menu as it stands: an item for each listening position, none for one deleted.</summary>
        static Dictionary<string, JsonObject> RemoteMenu(Product p)
        {
            var positions = p.Scenes.Where(s => (s.Value["tags"] as JsonArray)?.Any(t => t?.ToString() == "listeningposition") == true).ToDictionary(s => s.Key, s => s.Value);
            foreach (var gone in p.RemoteMenu.Keys.Where(k => !positions.ContainsKey(k)).ToList())
            {
                p.RemoteMenu.Remove(gone);
            }
            foreach (var (id, scene) in positions.Where(s => !p.RemoteMenu.ContainsKey(s.Key)))
            {
                p.RemoteMenu[id] = new JsonObject { ["id"] = id, ["label"] = (string)scene["label"], ["disabled"] = false, ["available"] = true };
            }
            return p.RemoteMenu;
        }
    }
}
