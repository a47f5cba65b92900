// Stand-in for a Mozart product: sound adjustments, tone touch, the sound features with their
// ranges, listening modes and the listening position.
using System.Text.Json.Nodes;

namespace MozartProduct
{
    public static partial class Routes
    {
        static void MapSound(RouteGroupBuilder api, Product p)
        {
            api.MapGet("sound/settings/adjustments", () => Locked(p, () => Json(p.Adjustments())));

            api.MapPut("sound/settings/adjustments/bass", (JsonObject body) => Locked(p, () => InRange(body, -6, 6, v => p.Bass = (int)v)));
            api.MapPut("sound/settings/adjustments/treble", (JsonObject body) => Locked(p, () => InRange(body, -6, 6, v => p.Treble = (int)v)));
            api.MapPut("sound/settings/adjustments/ambience", (JsonObject body) => Locked(p, () => InRange(body, 0, 1, v => p.Ambience = v)));
            api.MapPut("sound/settings/adjustments/loudness", (JsonObject body) => Locked(p, () =>
            {
                p.Loudness = (bool?)body["value"] ?? p.Loudness;
                return Ok();
            }));
            api.MapPut("sound/settings/adjustments/fade/in", (JsonObject body) => Locked(p, () =>
            {
                p.FadeIn = (bool?)body["value"] ?? p.FadeIn;
                return Ok();
            }));
            api.MapPut("sound/settings/adjustments/directivity", (JsonObject body) => Locked(p, () =>
            {
                if (body["value"]?.ToString() is not ("narrow" or "wide" or "omni"))
                {
                    return Error(StatusCodes.Status400BadRequest, "invalidDirectivity", "This product is narrow, wide or omni");
                }
                p.Directivity = body["value"].ToString();
                return Ok();
            }));

            api.MapGet("sound/settings/tonetouch", () => Locked(p, () => Json(p.ToneTouch)));

            api.MapPut("tone/touch/values", (JsonObject body) => Locked(p, () =>
            {
                if ((double?)body["x"] is not { } x || (double?)body["y"] is not { } y || Math.Abs(x) > 1 || Math.Abs(y) > 1)
                {
                    return Error(StatusCodes.Status400BadRequest, "invalidToneTouch", "x and y must lie in -1..1");
                }
                p.ToneTouch = new JsonObject { ["x"] = x, ["y"] = y, ["z"] = body["z"]?.DeepClone() };
                return Ok();
            }));

            // One feature set: what a listening mode may hold, each with its current value and range.
            api.MapGet("sound/features", () => Locked(p, () => Json(new JsonObject
            {
                ["default"] = new JsonObject
                {
                    ["toneTouchX"] = Feature((double)p.ToneTouch["x"], -1, 1, 0.1),
                    ["toneTouchY"] = Feature((double)p.ToneTouch["y"], -1, 1, 0.1),
                    ["ambience"] = Feature(p.Ambience, 0, 1, 0.1),
                    ["bass"] = Feature(p.Bass, -6, 6, 1),
                    ["treble"] = Feature(p.Treble, -6, 6, 1),
                },
            })));

            api.MapGet("listening/mode/set", () => Locked(p, () => Json(Array(p.ListeningModes))));

            api.MapGet("listening/mode/{id:int}", (int id) => Locked(p, () =>
                p.ListeningMode(id) is { } mode ? Json(mode) : Error(StatusCodes.Status404NotFound, "unknownListeningMode", $"No listening mode {id}")));

            api.MapPost("create/listening/mode", (JsonObject mode) => Locked(p, () =>
            {
                if (string.IsNullOrWhiteSpace(mode["name"]?.ToString()))
                {
                    return Error(StatusCodes.Status400BadRequest, "invalidListeningMode", "A listening mode needs a name");
                }
                mode["id"] = p.NextListeningModeId++;
                mode["origin"] = "user";
                p.ListeningModes.Add(mode);
                return Json(new JsonObject { ["id"] = mode["id"].DeepClone() });
            }));

            api.MapPut("update/listening/mode/{id:int}", (int id, JsonObject changes) => Locked(p, () =>
            {
                if (p.ListeningMode(id) is not { } mode)
                {
                    return Error(StatusCodes.Status404NotFound, "unknownListeningMode", $"No listening mode {id}");
                }
                foreach (var (key, value) in changes.Where(c => c.Key != "id").ToList())
                {
                    mode[key] = value?.DeepClone();
                }
                if ((string)mode["origin"] == "default")
                {
                    mode["origin"] = "edited";
                }
                if (id == p.ActiveListeningModeId)
                {
                    p.Notify("WebSocketEventActiveListeningMode", mode);
                }
                return Ok();
            }));

            api.MapDelete("listening/mode/{id:int}", (int id) => Locked(p, () =>
            {
                if (p.ListeningMode(id) is not { } mode || id == p.ActiveListeningModeId)
                {
                    return Error(StatusCodes.Status409Conflict, "cannotDelete", "No such listening mode, or it is active");
                }
                p.ListeningModes.Remove(mode);
                return Ok();
            }));

            api.MapPost("activate/listening/mode/{id:int}", (int id) => Locked(p, () =>
            {
                if (p.ListeningMode(id) is not { } mode)
                {
                    return Error(StatusCodes.Status404NotFound, "unknownListeningMode", $"No listening mode {id}");
                }
                p.ActiveListeningModeId = id;
                if (mode["features"]?["toneTouch"] is JsonObject toneTouch)
                {
                    p.ToneTouch = new JsonObject { ["x"] = toneTouch["x"]?["value"]?.DeepClone(), ["y"] = toneTouch["y"]?["value"]?.DeepClone() };
                }
                p.Notify("WebSocketEventActiveListeningMode", mode);
                return Ok();
            }));

            api.MapGet("active/listening/mode", () => Locked(p, () => Json(new JsonObject { ["id"] = p.ActiveListeningModeId })));

            api.MapPost("reset/all/listening/modes", () => Locked(p, () =>
            {
                p.ResetListeningModes();
                return Json(Array(p.ListeningModes));
            }));

            // Scenes (the app keeps listening positions as scenes tagged "listeningposition").
            api.MapGet("all/scenes", () => Locked(p, () => Json(Map(p.Scenes))));

            api.MapGet("scene/{id:guid}", (Guid id) => Locked(p, () =>
                p.Scenes.TryGetValue(id.ToString(), out var scene) ? Json(scene) : Error(StatusCodes.Status404NotFound, "unknownScene", $"No scene {id}")));

            api.MapPost("add/scene", (JsonObject scene) => Locked(p, () =>
            {
                var id = Guid.NewGuid().ToString();
                p.Scenes[id] = scene;
                return Json(new JsonObject { ["id"] = id });
            }));

            api.MapPut("modify/scene/{id:guid}", (Guid id, JsonObject scene) => Locked(p, () =>
            {
                if (!p.Scenes.ContainsKey(id.ToString()))
                {
                    return Error(StatusCodes.Status404NotFound, "unknownScene", $"No scene {id}");
                }
                p.Scenes[id.ToString()] = scene;
                return Ok();
            }));

            api.MapDelete("scene/{id:guid}", (Guid id) => Locked(p, () =>
            {
                if (!p.Scenes.Remove(id.ToString()))
                {
                    return Error(StatusCodes.Status404NotFound, "unknownScene", $"No scene {id}");
                }
                foreach (var trigger in p.StateTriggers.Values)
                {
                    (trigger["sceneList"] as JsonArray)?.RemoveAll(n => n?.ToString() == id.ToString());
                }
                return Ok();
            }));

            // Running a scene runs its actions: a speaker group becomes active, a volume is set.
            api.MapPost("scene/trigger/{id:guid}", (Guid id) => Locked(p, () =>
            {
                if (!p.Scenes.TryGetValue(id.ToString(), out var scene))
                {
                    return Error(StatusCodes.Status404NotFound, "unknownScene", $"No scene {id}");
                }
                foreach (var action in (scene["actionList"] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
                {
                    if (action["speakerGroupId"]?.ToString() is { } group && p.SpeakerGroups.Any(g => g["id"].ToString() == group))
                    {
                        p.ActiveSpeakerGroupId = group;
                    }
                    if ((int?)action["volumeLevel"] is int level)
                    {
                        p.Volume = Math.Min(level, p.MaximumVolume);
                        VolumeChanged(p);
                    }
                }
                return Ok();
            }));

            api.MapGet("active/state/triggers", () => Locked(p, () => Json(Map(p.StateTriggers))));

            api.MapPut("active/state/trigger", (string state, JsonObject trigger) => Locked(p, () =>
            {
                p.StateTriggers[state] = trigger;
                return Ok();
            }));

            api.MapGet("sweetspot", () => Locked(p, () => Json(p.SweetSpot)));

            api.MapGet("sweetspot/limits", () => Json(new JsonObject { ["distanceMin"] = 0.5, ["distanceMax"] = 8.0, ["ratio"] = 3.0 }));

            api.MapPost("sweetspot", (JsonObject body) => Locked(p, () =>
            {
                if ((double?)body["left"] is not { } left || (double?)body["right"] is not { } right || left < 0.5 || right < 0.5 || left > 8 || right > 8)
                {
                    return Error(StatusCodes.Status400BadRequest, "invalidSweetSpot", "Distances lie in 0.5..8 m");
                }
                p.SweetSpot = new JsonObject { ["left"] = left, ["right"] = right };
                return Json(p.SweetSpot);
            }));

            api.MapGet("placement", () => Locked(p, () => Json(new JsonObject { ["value"] = p.Placement })));

            api.MapGet("proximity/settings", () => Locked(p, () => Json(new JsonObject { ["disabled"] = p.ProximityDisabled })));

            api.MapPut("proximity/settings", (JsonObject body) => Locked(p, () =>
            {
                p.ProximityDisabled = (bool?)body["disabled"] ?? p.ProximityDisabled;
                return Json(new JsonObject { ["disabled"] = p.ProximityDisabled });
            }));

            api.MapGet("uwb/enabled", () => Locked(p, () => Json(new JsonObject { ["enabled"] = p.UwbEnabled })));

            api.MapPut("uwb/enabled", (JsonObject body) => Locked(p, () =>
            {
                p.UwbEnabled = (bool?)body["enabled"] ?? p.UwbEnabled;
                return Ok();
            }));
        }

        static IResult InRange(JsonObject body, double min, double max, Action<double> set)
        {
            if ((double?)body["value"] is not { } value || value < min || value > max)
            {
                return Error(StatusCodes.Status400BadRequest, "outOfRange", $"value must lie in {min}..{max}");
            }
            set(value);
            return Ok();
        }

        static JsonObject Feature(double value, double min, double max, double step) => new()
        {
            ["value"] = value,
            ["range"] = new JsonArray(Enumerable.Range(0, (int)Math.Round((max - min) / step) + 1).Select(i => (JsonNode)new JsonObject { ["value"] = Math.Round(min + i * step, 2) }).ToArray()),
        };
    }
}
