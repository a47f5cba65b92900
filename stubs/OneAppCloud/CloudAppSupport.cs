// Stand-in for the OneApp cloud, continued: creating an account and asking for a password reset
// (plain sign-in stand-ins), dealers and the preferred one, consent to remote diagnostics and
// account access codes, feedback, log file uploads (the upload URL is served here too), extended
// warranty and internet radio, as the app's Repository calls them.
using System.Text.Json;
using System.Text.Json.Nodes;

namespace OneAppCloud
{
    public record RegistrationBody(string Email, string Password, string FirstName, string LastName, string Language, string CountryCode);
    public record EmailBody(string Email);
    public record FavoriteBody(string StationId, int Order);
    public record FavoriteOrder(string Id, int Order);

    public static partial class CloudApp
    {
        const int RadioPageSize = 20;

        static void MapSupport(WebApplication app, RouteGroupBuilder api, RouteGroupBuilder user)
        {
            api.MapPost("identity/create", (Store db, RegistrationBody body, bool isTestAccount) =>
            {
                if (string.IsNullOrWhiteSpace(body.Email) || !body.Email.Contains('@'))
                {
                    return Error(StatusCodes.Status400BadRequest, "Error_InvalidEmail");
                }
                if ((body.Password ?? "").Length < 8)
                {
                    return Error(StatusCodes.Status400BadRequest, "Error_PasswordTooShort");
                }
                var contact = new JsonObject { ["email"] = body.Email, ["firstName"] = body.FirstName, ["lastName"] = body.LastName, ["countryCode"] = body.CountryCode, ["language"] = body.Language };
                return db.CreateAccount(body.Email, body.Password, contact) is { } account
                    ? Json(new { UserId = account.Id, IsActivationRequired = false })
                    : Error(StatusCodes.Status409Conflict, "Error_EmailAlreadyInUse");
            });

            // The request is kept; the mail goes out only to an account's address.
            api.MapPost("identity/resetpassword", (Store db, EmailBody body) =>
            {
                bool known;
                lock (db.Accounts)
                {
                    db.PasswordResets.Add(body.Email);
                    known = db.Accounts.Any(a => string.Equals(a.Email, body.Email, StringComparison.OrdinalIgnoreCase));
                }
                return Json(new { body.Email, EmailSent = known });
            });

            api.MapGet("dealer/list", (Store db) => Json(db.Dealers));

            api.MapGet("dealer/nearby", (Store db, double latitude, double longitude, int count) => Json(db.Dealers
                .Select(d => new { Dealer = d, DistanceInMeters = (int)Distance(latitude, longitude, d.Latitude, d.Longitude) })
                .OrderBy(d => d.DistanceInMeters)
                .Take(count)));

            user.MapGet("user/dealers/preferred", (HttpContext http, Store db) => Locked(http, me =>
                db.Dealers.FirstOrDefault(d => d.DealerId == me.PreferredDealerId) is { } dealer
                    ? Json(new { dealer.DealerId, DealerName = dealer.Name, IsUserSelected = true })
                    : Error(StatusCodes.Status404NotFound, "Error_NoPreferredDealer")));

            user.MapPut("user/dealers/preferred", (HttpContext http, Store db, string dealerId) => Locked(http, me =>
            {
                if (db.Dealers.All(d => d.DealerId != dealerId))
                {
                    return Error(StatusCodes.Status404NotFound, "Error_DealerNotFound");
                }
                me.PreferredDealerId = dealerId;
                return Json(new { Result = true });
            }));

            user.MapGet("user/account/consent/device-commands", (HttpContext http) => Locked(http, me => Json(Consent(me))));

            user.MapPut("user/account/consent/device-commands", (HttpContext http, int hours, string deviceId) => Locked(http, me =>
            {
                if (hours <= 0)
                {
                    return Error(StatusCodes.Status400BadRequest, "Error_InvalidConsentPeriod");
                }
                me.ConsentHours = hours;
                me.ConsentUntil = DateTime.UtcNow.AddHours(hours);
                return Json(Consent(me));
            }));

            user.MapDelete("user/account/consent/device-commands", (HttpContext http) => Locked(http, me =>
            {
                me.ConsentUntil = null;
                return Json(Consent(me));
            }));

            user.MapGet("user/account/access", (HttpContext http) => Locked(http, me =>
            {
                me.AccessCodes.RemoveAll(a => a.ValidTo < DateTime.UtcNow);
                return Json(me.AccessCodes);
            }));

            // The account gives an installer access (Purpose 2, GiveAccess) or a third-party integration one (Purpose 1,
            // ThirdPartyIntegration): the pin is good for a day, the access it gives for a week.
            foreach (var (path, purpose) in new[] { ("installation", 2), ("third-party-integration", 1) })
            {
                user.MapPost("user/account/access/" + path, (HttpContext http, JsonObject body) => Locked(http, me =>
                {
                    var access = new AccessCode(body["label"]?.ToString(), NewPinCode(),
                        DateTime.UtcNow.AddDays(1), DateTime.UtcNow.AddDays(7), purpose);
                    me.AccessCodes.Add(access);
                    return Json(access);
                }));
            }

            // Ending a code ends the control taken with it.
            user.MapDelete("user/account/access/{pinCode}", (HttpContext http, Store db, string pinCode) => Locked(http, me =>
            {
                if (me.AccessCodes.RemoveAll(a => a.PinCode == pinCode) == 0)
                {
                    return Error(StatusCodes.Status404NotFound, "Error_AccessNotFound");
                }
                db.EndInstallerSessions(me, pinCode);
                return Json(new { Result = true });
            }));

            user.MapPost("support/feedback", async (HttpContext http) =>
            {
                var form = await http.Request.ReadFormAsync();
                JsonObject feedback;
                try
                {
                    feedback = JsonNode.Parse(form["modelAsJson"].ToString()) as JsonObject;
                }
                catch (JsonException)
                {
                    feedback = null;
                }
                return feedback == null
                    ? Error(StatusCodes.Status400BadRequest, "Error_InvalidFeedback")
                    : Locked(http, me =>
                    {
                        feedback["attachments"] = new JsonArray(form.Files.Select(f => (JsonNode)f.Name).ToArray());
                        me.Feedback.Add(feedback);
                        return Json(new { Result = true });
                    });
            });

            // serial is a product's serial number, or "app" for the app's own logs.
            user.MapPost("devicelogging/{serial}/files/upload", (HttpContext http, Store db, string serial, JsonObject body) =>
            {
                var id = Guid.NewGuid();
                lock (db.Uploads)
                {
                    db.Uploads[id] = new Upload { Serial = serial, FileName = body["fileName"]?.ToString() };
                }
                return Json(new
                {
                    Id = id,
                    UploadUri = $"{http.Request.Scheme}://{http.Request.Host}/uploads/{id}",
                    UploadMethod = "PUT",
                    UploadHeaders = new Dictionary<string, string> { ["x-ms-blob-type"] = "BlockBlob" },
                });
            });

            user.MapPut("devicelogging/{serial}/files/{id:guid}/uploaded", (Store db, string serial, Guid id) =>
            {
                lock (db.Uploads)
                {
                    if (!db.Uploads.TryGetValue(id, out var upload) || upload.Serial != serial || upload.Content == null)
                    {
                        return Error(StatusCodes.Status404NotFound, "Error_FileNotUploaded");
                    }
                    upload.Confirmed = true;
                    return Json(new { Result = true });
                }
            });

            // The upload URL handed out above: it holds its own authority, as a storage URL would.
            app.MapPut("/uploads/{id:guid}", async (HttpContext http, Store db, Guid id) =>
            {
                using var content = new MemoryStream();
                await http.Request.Body.CopyToAsync(content);
                lock (db.Uploads)
                {
                    if (!db.Uploads.TryGetValue(id, out var upload))
                    {
                        return Results.NotFound();
                    }
                    upload.Content = content.ToArray();
                    return Results.Created();
                }
            });

            user.MapGet("deviceextendedwarranty/{serial}/eligibility", (HttpContext http, string serial) => Locked(http, me => Json(Eligibility(me, serial))));

            // Contact details are needed; only a product the account owns can have it.
            user.MapPost("deviceextendedwarranty/{serial}/activate", (HttpContext http, string serial, JsonObject body) => Locked(http, me =>
            {
                int? failure = !me.Devices.TryGetValue(serial, out var device) ? 2
                    : (int?)device["relation"] != 0 ? 1
                    : body["contactDetails"] is not JsonObject ? 0
                    : null;
                if (failure == null)
                {
                    me.ExtendedWarranties.Add(serial);
                }
                return Json(new { SerialNumber = serial, IsActivated = failure == null, IsPending = false, ActivationFailureReason = failure });
            }));

            user.MapPost("netradio/search", (HttpContext http, Store db, string term, bool? filterByCurrentCountry, int? skipCount, string genreId, string locationId, string languageIso) => Locked(http, me =>
            {
                var found = db.RadioStations
                    .Where(s => (s.Title + " " + s.Description).Contains(term ?? "", StringComparison.OrdinalIgnoreCase))
                    .Where(s => RadioMatches(s, genreId, locationId, languageIso))
                    .Where(s => filterByCurrentCountry != true || string.Equals(s.Country, me.Contact["countryCode"]?.ToString(), StringComparison.OrdinalIgnoreCase))
                    .OrderByDescending(s => s.Popularity)
                    .ToList();
                int skip = skipCount ?? 0;
                return Json(new { TotalCount = found.Count, SkipCount = skip, Results = found.Skip(skip).Take(RadioPageSize).Select(s => Radio(me, s)) });
            }));

            user.MapGet("netradio/near-me", (HttpContext http, Store db) => Locked(http, me =>
                Json(db.RadioStations.Where(s => string.Equals(s.Country, me.Contact["countryCode"]?.ToString(), StringComparison.OrdinalIgnoreCase)).OrderByDescending(s => s.Popularity).Select(s => Radio(me, s)))));

            user.MapGet("netradio/{id}/streams", (Store db, string id) =>
                db.RadioStations.FirstOrDefault(s => s.Id == id) is { } station
                    ? Json(new[] { new { Id = station.Id + "-1", Type = "Http", Url = station.StreamUrl, Reliability = 1.0, Codec = new { Name = "MP3", Bitrate = 128 } } })
                    : Error(StatusCodes.Status404NotFound, "Error_StationNotFound"));

            user.MapGet("netradio/favorites", (HttpContext http, Store db) => Locked(http, me =>
                Json(db.RadioStations.Where(s => me.RadioFavorites.ContainsKey(s.Id)).OrderBy(s => me.RadioFavorites[s.Id]).Select(s => Radio(me, s)))));

            user.MapPut("netradio/favorites", (HttpContext http, Store db, FavoriteBody body) => Locked(http, me =>
            {
                if (db.RadioStations.All(s => s.Id != body.StationId))
                {
                    return Error(StatusCodes.Status404NotFound, "Error_StationNotFound");
                }
                me.RadioFavorites[body.StationId] = body.Order;
                return Json(new { Result = true });
            }));

            user.MapPut("netradio/favorites/batch", (HttpContext http, FavoriteOrder[] orders) => Locked(http, me =>
            {
                foreach (var order in orders.Where(o => me.RadioFavorites.ContainsKey(o.Id)))
                {
                    me.RadioFavorites[order.Id] = order.Order;
                }
                return Json(new { Result = true });
            }));

            user.MapDelete("netradio/favorites/{stationId}", (HttpContext http, string stationId) => Locked(http, me =>
                me.RadioFavorites.Remove(stationId) ? Json(new { Result = true }) : Error(StatusCodes.Status404NotFound, "Error_FavoriteNotFound")));
        }

        static object Consent(Account me) => new
        {
            HasConsent = me.ConsentUntil > DateTime.UtcNow,
            EndOfConsent = me.ConsentUntil ?? default,
            ConsentPeriodInHours = me.ConsentHours,
        };

        /// <summary>Ineligibility reasons as the app's numbers: 1 product information not found.</summary>
        static object Eligibility(Account me, string serial)
        {
            bool owned = me.Devices.TryGetValue(serial, out var device) && (int?)device["relation"] == 0;
            bool active = me.ExtendedWarranties.Contains(serial);
            return new
            {
                SerialNumber = serial,
                ExtendedWarrantyAlreadyActive = active,
                ExtendedWarrantyAlreadyPending = false,
                IxnerenIneligibilityReason = owned ? (int?)null : 1,
                IsEligible = owned && !active,
                RequiresMarketingOptIn = false,
                RequiresContactDetails = true,
            };
        }

        static object Radio(Account me, RadioStation s) => new
        {
            s.Id,
            Order = me.RadioFavorites.GetValueOrDefault(s.Id),
            s.Title,
            s.Description,
            Slogan = "",
            s.Popularity,
            ImageDictionary = new Dictionary<string, string>(),
            s.Country,
            s.Language,
            IsAvailable = true,
            Lossless = false,
        };

        /// <summary>Great-circle distance in metres.</summary>
        static double Distance(double lat1, double lon1, double lat2, double lon2)
        {
            double r(double degrees) => degrees * Math.PI / 180;
            double a = Math.Pow(Math.Sin(r(lat2 - lat1) / 2), 2) + Math.Cos(r(lat1)) * Math.Cos(r(lat2)) * Math.Pow(Math.Sin(r(lon2 - lon1) / 2), 2);
            return 2 * 6371000 * Math.Asin(Math.Sqrt(a));
        }
    }
}
