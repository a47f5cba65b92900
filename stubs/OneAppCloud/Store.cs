// Stand-in for the OneApp cloud's data, kept in memory: one fixed test account and those created
// (a plain sign-in stand-in; a deleted one goes with its tokens) with their tokens, products, locations, contact, options, accepted
// terms, personal feed, preferred dealer, remote-support consent and access codes, feedback,
// extended warranties and radio favourites; password resets asked for; uploaded log files; and
// what the cloud serves every app (product types, feature flags, the app's versions, dealers,
// radio stations).
using System.Security.Cryptography;
using System.Text.Json.Nodes;

namespace OneAppCloud
{
    public partial class Account
    {
        public string Id { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public DateTime Created { get; set; }
        public string AcceptedTermsRevision { get; set; }
        public string AcceptedPrivacyPolicyRevision { get; set; }
        public JsonObject Contact { get; set; } = new();
        public JsonObject Options { get; set; } = new();
        /// <summary>The account's products by serial number, as the app sent them (DeviceDto) plus serial and relation.</summary>
        public Dictionary<string, JsonObject> Devices { get; } = new();
        public List<Location> Locations { get; } = new();
        public List<FeedItem> Feed { get; } = new();
        /// <summary>The app's last sign-in per installation (AccountMobileInfoDto).</summary>
        public Dictionary<string, JsonObject> MobileSignIns { get; } = new();
        public string PreferredDealerId { get; set; }
        /// <summary>Consent to remote diagnostics: given until ConsentUntil, for ConsentHours.</summary>
        public DateTime? ConsentUntil { get; set; }
        public int ConsentHours { get; set; } = 72;
        public List<AccessCode> AccessCodes { get; } = new();
        /// <summary>Feedback sent from the app (its CloudApiRegisterFeedbackModel).</summary>
        public List<JsonObject> Feedback { get; } = new();
        /// <summary>Serial numbers of products whose extended warranty is activated.</summary>
        public HashSet<string> ExtendedWarranties { get; } = new();
        /// <summary>Favourite radio station ids with their order.</summary>
        public Dictionary<string, int> RadioFavorites { get; } = new();
    }

    public record AccessCode(string Label, string PinCode, DateTime PinCodeValidTo, DateTime ValidTo, int Purpose);

    public record Dealer(string DealerId, string Name, string CountryCode, string CountryName, string Email, string Address,
        string State, string ZipCode, string Phone, string City, double Latitude, double Longitude, bool IsB1Store);

    public record RadioStation(string Id, string Title, string Description, string Country, string Language, long Popularity, string StreamUrl);

    /// <summary>A file the app uploads (a product's or the app's logs); Content is null until the upload URL is put.</summary>
    public class Upload
    {
        public string Serial { get; set; }
        public string FileName { get; set; }
        public byte[] Content { get; set; }
        public bool Confirmed { get; set; }
    }

    public class Session
    {
        public Account Account { get; set; }
        public string AccessToken { get; set; }
        public DateTime AccessTokenExpiresUtc { get; set; }
        public string RefreshToken { get; set; }
    }

    public class Location
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string CountryCode { get; set; }
        public Dictionary<string, string> Metadata { get; set; }
        public List<Zone> Zones { get; set; } = new();
    }

    public class Zone
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public Dictionary<string, string> Metadata { get; set; }
        public List<string> Devices { get; set; } = new();
    }

    public class FeedItem
    {
        public string FeedItemId { get; set; }
        public DateTime EventTime { get; set; }
        public string Category { get; set; }
        public string Header { get; set; }
        public string Message { get; set; }
        public bool IsRead { get; set; }
        public bool IsActedOn { get; set; }
        public bool IsDismissed { get; set; }
    }

    /// <summary>Id is the cloud's product type id in the "N" format the app matches on.</summary>
    public record ProductType(string Id, string Name, string AssetPackageName, bool IsPublic, List<int> TypeNumbers);

    public record FeatureFlag(string Name, bool Result)
    {
        public Dictionary<string, string> Metadata { get; init; } = new();
        /// <summary>Rules the app checks itself (its version, platform, the product); none here.</summary>
        public object[] LocalRules { get; init; } = [];
    }

    public partial class Store
    {
        public const string TestEmail = "test.user@oneapp.test";
        public const string TestPassword = "Passw0rd!";
        public const string CurrentTermsRevision = "1";
        public const string CurrentPrivacyPolicyRevision = "1";
        public const string LatestAppVersion = "1.0.0";
        public const string MinimumAppVersion = "1.0.0";
        public static readonly DateTime LatestAppVersionReleaseDate = new(2026, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        readonly List<Session> sessions = new();

        public TimeSpan AccessTokenLifetime { get; set; } = TimeSpan.FromHours(1);
        public List<Account> Accounts { get; } = new();
        /// <summary>E-mail addresses a password reset was asked for.</summary>
        public List<string> PasswordResets { get; } = new();
        public Dictionary<Guid, Upload> Uploads { get; } = new();

        public List<Dealer> Dealers { get; } = new()
        {
            new("d-1001", "Sound House Copenhagen", "dk", "Denmark", "shop@soundhouse.test", "Vesterbrogade 1", "", "1620", "+45 11 22 33 44", "Copenhagen", 55.6736, 12.5646, true),
            new("d-1002", "Aarhus Audio", "dk", "Denmark", "info@aarhusaudio.test", "Store Torv 2", "", "8000", "+45 55 66 77 88", "Aarhus", 56.1567, 10.2108, false),
            new("d-2001", "Hamburg Hifi", "de", "Germany", "hallo@hamburghifi.test", "Mönckebergstraße 3", "Hamburg", "20095", "+49 40 123456", "Hamburg", 53.5503, 10.0006, false),
        };

        public List<RadioStation> RadioStations { get; } = new()
        {
            new("s-1", "Jazz Radio", "Jazz all day", "us", "en", 900, "http://127.0.0.1/streams/jazz.mp3"),
            new("s-2", "Smooth Jazz Denmark", "Smooth jazz", "dk", "da", 400, "http://127.0.0.1/streams/smoothjazz.mp3"),
            new("s-3", "Classic FM", "Classical music", "us", "en", 700, "http://127.0.0.1/streams/classic.mp3"),
        };

        public List<ProductType> ProductTypes { get; } = new()
        {
            new("f83939e0c03f4bbbb8377fadf854daec", "TelveRo A1", null, true, new() { 1644 }),
            new("40e24b8c0b6d4742a13d2cf95671a60c", "DE16", null, true, new() { 1650, 1651 }),
            new("d02f5c8c7aeb4649ac50c5e729b4a9da", "T38", null, true, new() { 1706 }),
        };

        public List<FeatureFlag> FeatureFlags { get; } = new()
        {
            new("OneApp.Locations", true),
            new("OneApp.HomeGroup", true),
        };

        public Store()
        {
            var account = new Account
            {
                Id = "6f1c2a60-2b0e-4c64-9d3e-3f1f5a0c7e11",
                Email = TestEmail,
                Password = TestPassword,
                Created = new DateTime(2026, 1, 1, 0, 0, 0, DateTimeKind.Utc),
                AcceptedTermsRevision = CurrentTermsRevision,
                AcceptedPrivacyPolicyRevision = CurrentPrivacyPolicyRevision,
                Contact = new JsonObject { ["email"] = TestEmail, ["firstName"] = "Test", ["lastName"] = "User", ["countryCode"] = "US", ["language"] = "en" },
                Options = new JsonObject { ["analyticsEnabled"] = false, ["dranoLorEnabled"] = true, ["proactiveSupport"] = null },
            };
            account.Feed.Add(new FeedItem
            {
                FeedItemId = "welcome",
                EventTime = account.Created,
                Category = "Information",
                Header = "Welcome",
                Message = "Your account is ready. Add a product to get started."
            });
            Accounts.Add(account);
        }

        public Account FindAccount(string email, string password)
        {
            lock (Accounts)
            {
                return Accounts.FirstOrDefault(a => string.Equals(a.Email, email, StringComparison.OrdinalIgnoreCase) && a.Password == password);
            }
        }

        /// <summary>A new account, or null when the e-mail address is taken.</summary>
        public Account CreateAccount(string email, string password, JsonObject contact)
        {
            lock (Accounts)
            {
                if (Accounts.Any(a => string.Equals(a.Email, email, StringComparison.OrdinalIgnoreCase)))
                {
                    return null;
                }
                var account = new Account { Id = Guid.NewGuid().ToString(), Email = email, Password = password, Created = DateTime.UtcNow, Contact = contact };
                Accounts.Add(account);
                return account;
            }
        }

        /// <summary>Ends an account: its tokens are refused and its e-mail address can make an account again.</summary>
        public bool DeleteAccount(Account account)
        {
            lock (sessions)
            {
                sessions.RemoveAll(s => s.Account == account);
            }
            lock (Accounts)
            {
                return Accounts.Remove(account);
            }
        }

        public Session OpenSession(Account account)
        {
            lock (sessions)
            {
                var session = new Session { Account = account, RefreshToken = NewToken() };
                NewAccessToken(session);
                sessions.Add(session);
                return session;
            }
        }

        /// <summary>The session of a valid, unexpired access token, else null.</summary>
        public Session FindByAccessToken(string token)
        {
            lock (sessions)
            {
                return sessions.FirstOrDefault(s => s.AccessToken == token && s.AccessTokenExpiresUtc > DateTime.UtcNow);
            }
        }

        /// <summary>Ends the session an access or refresh token belongs to.</summary>
        public void Revoke(string token)
        {
            lock (sessions)
            {
                sessions.RemoveAll(s => s.AccessToken == token || s.RefreshToken == token);
            }
        }

        void NewAccessToken(Session session)
        {
            session.AccessTokenExpiresUtc = DateTime.UtcNow + AccessTokenLifetime;
            session.AccessToken = Jwt(session.Account, session.AccessTokenExpiresUtc);
        }

        static string NewToken() => Convert.ToHexString(RandomNumberGenerator.GetBytes(32)).ToLowerInvariant();
    }
}
