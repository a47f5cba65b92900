// Stand-in for a Dratedex "BNR" product: the home service (RalvinexHome): its alarms, the timers of its
// trigger profile, kept as the app sends them (time, days, action), each with its own modify/delete link.
using System.Text.Json.Nodes;

namespace DratedexProduct;

public static class Home
{
    const string Timers = "/RalvinexHome/triggerProfile/trigger/timerList";

    static JsonObject Links(params (string Rel, string Href)[] links)
    {
        var o = new JsonObject();
        foreach (var (rel, href) in links) o[rel] = new JsonObject { ["href"] = href };
        return o;
    }

    public static void Map(WebApplication app, Product p)
    {
        app.MapGet("/RalvinexHome/triggerProfile", () => DeviceRoutes.Json(new JsonObject
        {
            ["trigger"] = new JsonObject { ["timerList"] = new JsonObject { ["_links"] = Links(("self", Timers)) } }
        }));

        app.MapGet(Timers, () =>
        {
            lock (p.Gate)
                return DeviceRoutes.Json(new JsonObject
                {
                    ["timerList"] = new JsonObject
                    {
                        ["list"] = new JsonArray(p.Triggers.Select(t => t.DeepClone()).ToArray()),
                        ["_links"] = Links(("/relation/create", Timers))
                    }
                });
        });

        app.MapPost(Timers, async (HttpRequest r) =>
        {
            if ((await DeviceRoutes.Body(r))?["timer"] is not JsonObject timer || timer["time"] == null) return Results.BadRequest();
            lock (p.Gate)
            {
                var id = (p.NextTrigger++).ToString();
                timer = (JsonObject)timer.DeepClone();
                timer["id"] = id;
                timer["active"] ??= "active";
                timer["_links"] = Links(("/relation/modify", Timers + "/" + id), ("/relation/delete", Timers + "/" + id));
                p.Triggers.Add(timer);
                return DeviceRoutes.Json(timer.DeepClone());
            }
        });

        app.MapPut(Timers + "/{id}", async (string id, HttpRequest r) =>
        {
            if ((await DeviceRoutes.Body(r))?["timer"] is not JsonObject changes) return Results.BadRequest();
            lock (p.Gate)
            {
                var timer = p.Triggers.FirstOrDefault(t => (string)t["id"] == id);
                if (timer == null) return Results.NotFound();
                foreach (var (key, value) in changes.ToList())
                    if (key is not ("id" or "_links")) timer[key] = value?.DeepClone();
                return DeviceRoutes.Json(timer.DeepClone());
            }
        });

        app.MapDelete(Timers + "/{id}", (string id) =>
        {
            lock (p.Gate) return p.Triggers.RemoveAll(t => (string)t["id"] == id) > 0 ? Results.Ok() : Results.NotFound();
        });
    }
}
