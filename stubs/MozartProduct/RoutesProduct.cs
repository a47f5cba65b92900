// Stand-in for a Mozart product: product info and friendly name, network status, environment,
// usage report and data upload consents, cast terms and version, log uploads, software update, alarms and timers.
using System.Text.Json.Nodes;

namespace MozartProduct
{
    public static partial class Routes
    {
        static void MapProduct(RouteGroupBuilder api, Product p)
        {
            api.MapGet("product/info", () => Locked(p, () => Json(p.ProductInfo())));

            api.MapPut("product/friendly/name", (JsonObject body) => Locked(p, () =>
            {
                var name = body["friendlyName"]?.ToString()?.Trim();
                if (string.IsNullOrEmpty(name) || name.Length > 64)
                {
                    return Error(StatusCodes.Status400BadRequest, "invalidName", "A name is 1 to 64 characters");
                }
                p.FriendlyName = name;
                return Ok();
            }));

            api.MapGet("product/state", () => Locked(p, () => Json(new JsonObject
            {
                ["source"] = p.ActiveSource(),
                ["volume"] = p.VolumeState(),
                ["playback"] = new JsonObject { ["state"] = new JsonObject { ["value"] = p.PlaybackState }, ["metadata"] = p.Metadata(), ["progress"] = new JsonObject { ["progress"] = p.Progress } },
            })));

            api.MapGet("network/status", () => Locked(p, () => Json(new JsonObject
            {
                ["activeInterface"] = "wireless",
                ["wireless"] = new JsonObject
                {
                    ["isActive"] = true,
                    ["status"] = new JsonObject { ["value"] = "connected" },
                    ["ipInfo"] = new JsonObject { ["ipAddress"] = p.Options.Address, ["isDhcp"] = true, ["subnetMask"] = "255.0.0.0" },
                    ["networkInfo"] = new JsonObject { ["ssid"] = "Home", ["channel"] = 36, ["frequency"] = 5180, ["rssi"] = new JsonObject { ["level"] = -48 } },
                },
            })));

            api.MapGet("product/environment", () => Locked(p, () => Json(new JsonObject { ["environment"] = p.Environment })));

            api.MapPut("product/environment", (JsonObject body) => Locked(p, () =>
            {
                p.Environment = body["environment"]?.ToString() ?? p.Environment;
                return Json(new JsonObject { ["environment"] = p.Environment });
            }));

            api.MapGet("usage/report/enabled", () => Locked(p, () => Json(new JsonObject { ["enabled"] = p.UsageReport })));

            api.MapPut("usage/report/enabled", (JsonObject body) => Locked(p, () =>
            {
                p.UsageReport = (bool?)body["enabled"] ?? p.UsageReport;
                return Json(new JsonObject { ["enabled"] = p.UsageReport });
            }));

            api.MapGet("user/data/upload/allowed", () => Locked(p, () => Json(new JsonObject { ["allowed"] = p.UserDataUpload })));

            api.MapPut("user/data/upload/allowed", (JsonObject body) => Locked(p, () =>
            {
                p.UserDataUpload = (bool?)body["allowed"] ?? p.UserDataUpload;
                return Json(new JsonObject { ["allowed"] = p.UserDataUpload });
            }));

            api.MapGet("cast/tos/accepted", () => Locked(p, () => Json(new JsonObject { ["accepted"] = p.CastTosAccepted })));

            api.MapPut("cast/tos/accepted", () => Locked(p, () =>
            {
                p.CastTosAccepted = true;
                return Json(new JsonObject());
            }));

            api.MapGet("cast/version", () => Locked(p, () => Json(new JsonObject { ["version"] = p.CastVersion })));

            // The product gathers its logs and uploads them itself, under the session key it is given.
            api.MapPost("logupload", (JsonObject body) => Locked(p, () =>
            {
                body["requested"] = DateTime.UtcNow;
                p.LogUploads.Add(body);
                Console.WriteLine($"log upload {p.LogUploads.Count} for session {body["sessionKey"]}: {body["description"]}");
                return Ok();
            }));

            api.MapGet("setup/datetime", () => Json(new JsonObject()));

            // A factory reset forgets what the user set.
            api.MapPost("factory/reset", () => Locked(p, () =>
            {
                p.FriendlyName = string.IsNullOrEmpty(p.Options.Name) ? $"Mozart {p.Options.Serial}" : p.Options.Name;
                p.Alarms.Clear();
                p.Timers.Clear();
                p.ResetListeningModes();
                p.CastTosAccepted = false;
                return Json(new JsonObject());
            }));
        }

        static void MapSoftwareUpdate(RouteGroupBuilder api, Product p)
        {
            api.MapGet("softwareupdate/status", () => Locked(p, () => Json(p.UpdateStatus())));

            api.MapGet("softwareupdate/settings", () => Locked(p, () => Json(new JsonObject { ["automaticUpdate"] = p.AutomaticUpdate })));

            api.MapPut("softwareupdate/settings", (JsonObject body) => Locked(p, () =>
            {
                p.AutomaticUpdate = (bool?)body["automaticUpdate"] ?? p.AutomaticUpdate;
                return Json(new JsonObject { ["automaticUpdate"] = p.AutomaticUpdate });
            }));

            // download: with no update known the product checks for one; with one available it
            // downloads it (one already downloaded is told again). install: installs a downloaded update, which ends pending a reboot.
            api.MapPost("softwareupdate/command", (string command) =>
            {
                lock (p)
                {
                    switch (command, p.UpdateState)
                    {
                        case ("download", "idle" or "noUpdatesAvailable" or "updateCheckFailed"):
                            UpdateStep(p, "checking", 1);
                            Later(p, 1000, "checking", () => UpdateStep(p, string.IsNullOrEmpty(p.AvailableUpdate) ? "noUpdatesAvailable" : "updateAvailable", 0));
                            return Ok();
                        case ("download", "updateAvailable" or "downloadFailed"):
                            UpdateStep(p, "downloadingUpdate", 3);
                            Later(p, 1500, "downloadingUpdate", () => UpdateStep(p, "updateDownloaded", 0));
                            return Ok();
                        case ("download", "updateDownloaded"):
                            UpdateStep(p, "updateDownloaded", 0);
                            return Ok();
                        case ("install", "updateDownloaded"):
                            UpdateStep(p, "installingUpdate", 2);
                            Later(p, 1500, "installingUpdate", () => UpdateStep(p, "installationDonePendingReboot", 0));
                            return Ok();
                        default:
                            return Error(StatusCodes.Status409Conflict, "invalidState", $"Cannot {command} while {p.UpdateState}");
                    }
                }
            });
        }

        static void UpdateStep(Product p, string state, int secondsRemaining)
        {
            p.UpdateState = state;
            p.SecondsRemaining = secondsRemaining;
            p.Notify("WebSocketEventSoftwareUpdateState", p.UpdateStatus()["state"]);
        }

        /// <summary>Runs step after a while if the update is still in the state it was.</summary>
        static void Later(Product p, int milliseconds, string state, Action step) => _ = Task.Run(async () =>
        {
            await Task.Delay(milliseconds);
            lock (p)
            {
                if (p.UpdateState == state)
                {
                    step();
                }
            }
        });

        static void MapAlarms(RouteGroupBuilder api, Product p)
        {
            api.MapGet("all/alarms", () => Locked(p, () => Json(new JsonObject { ["items"] = Array(p.Alarms.Values) })));
            api.MapGet("all/timers", () => Locked(p, () => Json(new JsonObject { ["items"] = Array(p.Timers.Values) })));
            api.MapGet("maximum/allowed", () => Json(new JsonObject { ["value"] = 10 }));
            api.MapGet("maximum/allowed/timers", () => Json(new JsonObject { ["value"] = 5 }));
            api.MapGet("available/tones", () => Json(new JsonObject { ["alarmTones"] = new JsonArray(p.AlarmTones.Select(t => (JsonNode)t).ToArray()) }));

            api.MapPost("add/alarm", (JsonObject alarm) => Locked(p, () =>
            {
                if (p.Alarms.Count >= 10)
                {
                    return Error(StatusCodes.Status409Conflict, "tooManyAlarms", "At most 10 alarms");
                }
                if (alarm["schedule"]?["timeOfDay"] is not { } time || (int)time < 0 || (int)time >= 24 * 60 * 60)
                {
                    return Error(StatusCodes.Status400BadRequest, "invalidSchedule", "timeOfDay is seconds after midnight");
                }
                alarm["id"] = Guid.NewGuid().ToString();
                p.Alarms[alarm["id"].ToString()] = alarm;
                return Json(alarm);
            }));

            api.MapGet("alarm/{id}", (string id) => Locked(p, () => WithAlarm(p.Alarms, id, Json)));

            api.MapPut("edit/alarm/{id}", (string id, JsonObject changes) => Locked(p, () => WithAlarm(p.Alarms, id, alarm =>
            {
                foreach (var (key, value) in changes.Where(c => c.Key != "id").ToList())
                {
                    alarm[key] = value?.DeepClone();
                }
                return Ok();
            })));

            api.MapDelete("alarm/{id}", (string id) => Locked(p, () => p.Alarms.Remove(id) ? Ok() : Error(StatusCodes.Status404NotFound, "unknownAlarm", $"No alarm {id}")));

            foreach (var (path, enabled) in new[] { ("enable", true), ("disable", false) })
            {
                api.MapPost(path + "/alarm/{id}", (string id) => Locked(p, () => WithAlarm(p.Alarms, id, alarm =>
                {
                    alarm["enabled"] = enabled;
                    return Ok();
                })));
            }

            api.MapPost("add/timer", (JsonObject timer) => Locked(p, () =>
            {
                if ((int?)timer["duration"] is not > 0)
                {
                    return Error(StatusCodes.Status400BadRequest, "invalidDuration", "A timer needs a duration");
                }
                timer["id"] = Guid.NewGuid().ToString();
                timer["state"] = "started";
                timer["lastStateChange"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                p.Timers[timer["id"].ToString()] = timer;
                return Json(timer);
            }));

            api.MapGet("timer/{id}", (string id) => Locked(p, () => WithAlarm(p.Timers, id, Json)));

            api.MapDelete("cancel/timer/{id}", (string id) => Locked(p, () => p.Timers.Remove(id) ? Ok() : Error(StatusCodes.Status404NotFound, "unknownTimer", $"No timer {id}")));

            foreach (var (path, state) in new[] { ("pause", "paused"), ("resume", "started") })
            {
                api.MapPost(path + "/timer/{id}", (string id) => Locked(p, () => WithAlarm(p.Timers, id, timer =>
                {
                    timer["state"] = state;
                    timer["lastStateChange"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                    return Ok();
                })));
            }
        }

        static IResult WithAlarm(Dictionary<string, JsonObject> items, string id, Func<JsonObject, IResult> handler) =>
            items.TryGetValue(id, out var item) ? handler(item) : Error(StatusCodes.Status404NotFound, "notFound", $"No alarm or timer {id}");
    }
}
