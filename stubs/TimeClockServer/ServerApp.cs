// Stand-in for the time-clock app's server: the MobileApps endpoints the app calls (Account,
// EmployeeHome, LaborLevel, Logger), answering in the app's AppResult envelope
// {SuccessMessage, ErrorMessages[{Code, Message}], Data}, with the data kept in Store.
using System.Text.Json;

namespace TimeClockServer
{
    public record DeviceInfo(string DeviceID, string DeviceOSVersion, string AppVersion, string DeviceModel, string DeviceManufacturer, string Platform, string DeviceIdioms);
    public record LoginRequest(string CustomerAlias, string LoginID, string Password, DeviceInfo MobileAppUserDeviceInfo);
    public record LogoutRequest(string DeviceID);
    public record RenewRequest(string RefreshToken, string DeviceID);
    public record ReauthenticateRequest(string Password, string RefreshToken, DeviceInfo MobileAppUserDeviceInfo);
    public record LaborLevelRequest(int LLID, List<int> SelectedLLDetailIDs);
    public record PunchRequest(TransactionType TransactionType,
        int LLDetailID1, int LLDetailID2, int LLDetailID3, int LLDetailID4, int LLDetailID5, int LLDetailID6, int LLDetailID7, int LLDetailID8,
        int LLDetailID9, int LLDetailID10, int LLDetailID11, int LLDetailID12, int LLDetailID13, int LLDetailID14, int LLDetailID15,
        bool LLPrompted, decimal Longitude, decimal Latitude, decimal Accuracy, string EmpNote, string TransactionID)
    {
        public List<int> LLDetailIDs() => new[] { LLDetailID1, LLDetailID2, LLDetailID3, LLDetailID4, LLDetailID5, LLDetailID6, LLDetailID7, LLDetailID8,
            LLDetailID9, LLDetailID10, LLDetailID11, LLDetailID12, LLDetailID13, LLDetailID14, LLDetailID15 }.Where(id => id != 0).ToList();
    }

    public static class ServerApp
    {
        public const string BasePath = "/ServiceInternal/MobileApps/";

        /// <summary>Builds the server; url is used unless --urls is given in args.</summary>
        public static WebApplication Build(string[] args, string url, Store store = null)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            if (string.IsNullOrEmpty(builder.Configuration["urls"]))
            {
                builder.WebHost.UseUrls(url);
            }
            // The app reads and writes JSON with Json.NET's defaults: property names as declared.
            builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
            builder.Services.AddSingleton(store ?? new Store());

            var app = builder.Build();
            var api = app.MapGroup(BasePath);

            api.MapPost("Account/Login", (LoginRequest request, Store db) =>
            {
                var employee = db.FindEmployee(request.CustomerAlias, request.LoginID, request.Password);
                if (employee == null)
                {
                    return Error("MobileApp_Login_InvalidCredentials", "Invalid customer alias, login ID or password.");
                }
                var session = db.OpenSession(employee, request.MobileAppUserDeviceInfo?.DeviceID);
                return Ok(Tokens(session, employee.UserIdentifier));
            });

            api.MapPost("Account/RenewAccessToken", (RenewRequest request, Store db) =>
            {
                var session = db.FindByRefreshToken(request.RefreshToken);
                if (session == null || session.DeviceID != request.DeviceID || session.RefreshTokenExpiresUtc <= DateTime.UtcNow)
                {
                    return Error("MobileApp_Session_Expired", "Your session has expired.", StatusCodes.Status401Unauthorized);
                }
                db.RenewAccessToken(session);
                return Ok(new { session.AccessToken, AccessTokenExpirationTicks = session.AccessTokenExpiresUtc.Ticks });
            });

            api.MapPost("Account/Reauthenticate", (ReauthenticateRequest request, Store db) =>
            {
                var session = db.FindByRefreshToken(request.RefreshToken);
                if (session == null || session.DeviceID != request.MobileAppUserDeviceInfo?.DeviceID)
                {
                    return Error("MobileApp_Session_NotFound", "No session for this device. Please sign in again.", StatusCodes.Status403Forbidden);
                }
                if (session.Employee.Password != request.Password)
                {
                    return Error("MobileApp_Reauthenticate_InvalidPassword", "Invalid password.");
                }
                var renewed = db.OpenSession(session.Employee, session.DeviceID);
                return Ok(Tokens(renewed, null));
            });

            api.MapPost("Account/Logout", (HttpContext http, LogoutRequest request, Store db) =>
                Authorized(http, db, session =>
                {
                    db.CloseSession(session);
                    return Ok(null, "Logged out.");
                }));

            api.MapGet("Account/GetUserSettings", (HttpContext http, Store db) =>
                Authorized(http, db, session => Ok(new { session.Employee.RequestGeolocation, session.Employee.PunchWithoutGeolocation })));

            api.MapGet("EmployeeHome/GetEmployeeHomeData", (HttpContext http, Store db) =>
                Authorized(http, db, session => Ok(HomeData(db, session.Employee))));

            api.MapPost("EmployeeHome/AddEmployeePunch", (HttpContext http, PunchRequest request, Store db) =>
                Authorized(http, db, session =>
                {
                    var employee = session.Employee;
                    if (!Store.AllowedPunches(Store.StatusOf(employee)).Contains(request.TransactionType))
                    {
                        return Error("MobileApp_Punch_NotAllowed", $"{request.TransactionType} is not allowed now.");
                    }
                    var ids = request.LLDetailIDs();
                    if (ids.Any(id => db.LaborLevelDetails.All(d => d.LLDetailID != id)))
                    {
                        return Error("MobileApp_Punch_InvalidLaborLevel", "Unknown labor level detail.");
                    }
                    if (employee.RequestGeolocation && !employee.PunchWithoutGeolocation && request.Accuracy == 0)
                    {
                        return Error("MobileApp_Punch_LocationRequired", "A location is required to punch.");
                    }
                    employee.Punches.Add(new Punch
                    {
                        Type = request.TransactionType,
                        UtcTime = DateTime.UtcNow,
                        LLDetailIDs = ids,
                        Note = request.EmpNote,
                        Latitude = request.Latitude,
                        Longitude = request.Longitude,
                        Accuracy = request.Accuracy,
                        TransactionID = request.TransactionID
                    });
                    return Ok(null, $"{request.TransactionType} accepted.");
                }));

            api.MapGet("LaborLevel/GetPunchLLPromptDetails", (HttpContext http, Store db) =>
                Authorized(http, db, session =>
                {
                    var current = CurrentLLDetailIDs(session.Employee);
                    return Ok(new
                    {
                        PunchLaborLevelData = db.LaborLevels.Select(level =>
                        {
                            var detail = db.LaborLevelDetails.FirstOrDefault(d => d.LLID == level.LLID && current.Contains(d.LLDetailID))
                                ?? db.LaborLevelDetails.FirstOrDefault(d => session.Employee.DefaultLLDetailIDs.TryGetValue(level.LLID, out var id) && d.LLDetailID == id);
                            return new
                            {
                                level.LLID,
                                LLName = level.Name,
                                level.OrdinalPosition,
                                DefaultLLDetailID = detail?.LLDetailID ?? 0,
                                DefaultLLDetailDisplayName = detail == null ? null : DisplayName(detail)
                            };
                        }).ToList()
                    });
                }));

            api.MapPost("LaborLevel/GetEmployeeLaborLevelDetails", (HttpContext http, LaborLevelRequest request, Store db) =>
                Authorized(http, db, session =>
                {
                    var selected = request.SelectedLLDetailIDs ?? new List<int>();
                    var details = db.LaborLevelDetails.Where(d => d.LLID == request.LLID
                        && (d.ParentLLDetailID == null || !selected.Any() || selected.Contains(d.ParentLLDetailID.Value)));
                    return Ok(new
                    {
                        EmployeeLaborLevelDetails = details.Select(d => new
                        {
                            d.LLDetailID,
                            d.LLID,
                            LLDetailCode = d.Code,
                            LLDetailName = d.Name,
                            LLDetailDisplayName = DisplayName(d)
                        }).ToList()
                    });
                }));

            api.MapPost("Logger/CriticalTransaction", (HttpContext http, JsonElement logMessage, Store db) =>
                Authorized(http, db, session =>
                {
                    lock (db.TransactionLogs)
                    {
                        db.TransactionLogs.Add(logMessage.GetString());
                    }
                    return Ok(null);
                }));

            return app;
        }

        static object HomeData(Store db, Employee employee)
        {
            var status = Store.StatusOf(employee);
            var allowed = Store.AllowedPunches(status);
            var lastClockIn = employee.Punches.LastOrDefault(p => p.Type == TransactionType.ClockIn);
            var onShift = status != WorkStatus.Out && status != WorkStatus.Absent;
            var lastWithLL = employee.Punches.LastOrDefault(p => p.LLDetailIDs.Count > 0);
            return new
            {
                EmployeeFullName = employee.FullName,
                StatusBoardModel = new
                {
                    LastWorkedDurationSeconds = onShift ? (DateTime.UtcNow - lastClockIn.UtcTime).TotalSeconds : 0,
                    ShiftInfo = onShift ? new { CurrentShiftHeaderText = HeaderText(status), IsWorkShift = true, TotalWorkHours = 8 } : null,
                    TransactionUTCDateTime = onShift ? lastClockIn.UtcTime : DateTime.UtcNow,
                    CurrentPunchDetails = onShift && lastWithLL != null ? new
                    {
                        LaborLevels = lastWithLL.LLDetailIDs.Select(id => db.LaborLevelDetails.First(d => d.LLDetailID == id))
                            .Select(d => new { Name = db.LaborLevels.First(l => l.LLID == d.LLID).Name, Value = DisplayName(d) }).ToList(),
                        EmpNotes = lastWithLL.Note
                    } : null,
                    WorkStatus = status
                },
                BreakLunchAvailability = new
                {
                    StartLunchAllowed = allowed.Contains(TransactionType.StartLunch),
                    EndLunchAllowed = allowed.Contains(TransactionType.EndLunch),
                    StartBreakAllowed = allowed.Contains(TransactionType.StartBreak),
                    EndBreakAllowed = allowed.Contains(TransactionType.EndBreak)
                },
                LLPrompts = new
                {
                    PunchLLPromptEnabled = true,
                    LLPromptEnabledTransactionTypes = new[] { TransactionType.ClockIn, TransactionType.Transfer },
                    ClockOutNotesPromptEnabled = false,
                    ImpliedHierarchyEnabled = true
                },
                IsHideTransfer = !allowed.Contains(TransactionType.Transfer),
                NextLogicalPunch = status switch
                {
                    WorkStatus.Working => TransactionType.ClockOut,
                    WorkStatus.AtLunch => TransactionType.EndLunch,
                    WorkStatus.OnBreak => TransactionType.EndBreak,
                    _ => TransactionType.ClockIn
                }
            };
        }

        static string HeaderText(WorkStatus status) => status switch
        {
            WorkStatus.AtLunch => "At Lunch",
            WorkStatus.OnBreak => "On Break",
            _ => "Working"
        };

        static List<int> CurrentLLDetailIDs(Employee employee)
        {
            return employee.Punches.LastOrDefault(p => p.LLDetailIDs.Count > 0)?.LLDetailIDs ?? new List<int>();
        }

        static string DisplayName(LaborLevelDetail detail) => $"{detail.Code} - {detail.Name}";

        static object Tokens(Session session, string userIdentifier) => new
        {
            session.AccessToken,
            session.RefreshToken,
            AccessTokenExpirationTicks = session.AccessTokenExpiresUtc.Ticks,
            RefreshTokenExpirationTicks = session.RefreshTokenExpiresUtc.Ticks,
            UserIdentifier = userIdentifier
        };

        static IResult Authorized(HttpContext http, Store db, Func<Session, IResult> handler)
        {
            var header = http.Request.Headers.Authorization.ToString();
            var session = header.StartsWith("Bearer ") ? db.FindByAccessToken(header.Substring("Bearer ".Length)) : null;
            if (session == null)
            {
                return Error("MobileApp_Session_AccessTokenExpired", "The access token is not valid.", StatusCodes.Status401Unauthorized);
            }
            return handler(session);
        }

        static IResult Ok(object data, string successMessage = null) =>
            Results.Json(new { SuccessMessage = successMessage, ErrorMessages = (object)null, Data = data });

        static IResult Error(string code, string message, int statusCode = StatusCodes.Status200OK) =>
            Results.Json(new { SuccessMessage = (string)null, ErrorMessages = new[] { new { Code = code, Message = message } }, Data = (object)null }, statusCode: statusCode);
    }
}
