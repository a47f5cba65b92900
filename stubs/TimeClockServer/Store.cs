// Stand-in for the time-clock server's data: the employees, their sessions (access and refresh
// tokens), labor levels and punches, kept in memory. One fixed test employee can sign in.
using System.Security.Cryptography;

namespace TimeClockServer
{
    public enum TransactionType { ClockIn = 2, ClockOut, StartLunch, EndLunch, StartBreak, EndBreak, Transfer }

    public enum WorkStatus { Absent, Working, Out, AtLunch, OnBreak }

    public class Employee
    {
        public string UserIdentifier { get; set; }
        public string CustomerAlias { get; set; }
        public string LoginID { get; set; }
        public string Password { get; set; }
        public string FullName { get; set; }
        public bool RequestGeolocation { get; set; }
        public bool PunchWithoutGeolocation { get; set; }
        /// <summary>Default detail per labor level ID.</summary>
        public Dictionary<int, int> DefaultLLDetailIDs { get; set; } = new();
        public List<Punch> Punches { get; } = new();
    }

    public class Punch
    {
        public TransactionType Type { get; set; }
        public DateTime UtcTime { get; set; }
        public List<int> LLDetailIDs { get; set; } = new();
        public string Note { get; set; }
        public decimal Latitude { get; set; }
        public decimal Longitude { get; set; }
        public decimal Accuracy { get; set; }
        public string TransactionID { get; set; }
    }

    public class Session
    {
        public Employee Employee { get; set; }
        public string DeviceID { get; set; }
        public string AccessToken { get; set; }
        public DateTime AccessTokenExpiresUtc { get; set; }
        public string RefreshToken { get; set; }
        public DateTime RefreshTokenExpiresUtc { get; set; }
    }

    public record LaborLevel(int LLID, string Name, int OrdinalPosition);

    /// <summary>ParentLLDetailID narrows the choices when the level above is picked.</summary>
    public record LaborLevelDetail(int LLDetailID, int LLID, string Code, string Name, int? ParentLLDetailID);

    public class Store
    {
        public const string TestCustomerAlias = "demo";
        public const string TestLoginID = "employee1";
        public const string TestPassword = "Passw0rd!";

        readonly object sync = new();
        readonly List<Session> sessions = new();

        public TimeSpan AccessTokenLifetime { get; set; } = TimeSpan.FromMinutes(15);
        public TimeSpan RefreshTokenLifetime { get; set; } = TimeSpan.FromDays(30);
        public List<Employee> Employees { get; } = new();
        public List<LaborLevel> LaborLevels { get; } = new();
        public List<LaborLevelDetail> LaborLevelDetails { get; } = new();
        public List<string> TransactionLogs { get; } = new();

        public Store()
        {
            LaborLevels.Add(new LaborLevel(1, "Department", 1));
            LaborLevels.Add(new LaborLevel(2, "Job", 2));
            LaborLevelDetails.Add(new LaborLevelDetail(101, 1, "SAL", "Sales", null));
            LaborLevelDetails.Add(new LaborLevelDetail(102, 1, "SRV", "Service", null));
            LaborLevelDetails.Add(new LaborLevelDetail(201, 2, "CSH", "Cashier", 101));
            LaborLevelDetails.Add(new LaborLevelDetail(202, 2, "GRT", "Greeter", 101));
            LaborLevelDetails.Add(new LaborLevelDetail(203, 2, "REP", "Repair", 102));
            Employees.Add(new Employee
            {
                UserIdentifier = "demo-employee1",
                CustomerAlias = TestCustomerAlias,
                LoginID = TestLoginID,
                Password = TestPassword,
                FullName = "Test Employee",
                RequestGeolocation = true,
                PunchWithoutGeolocation = true,
                DefaultLLDetailIDs = { [1] = 101, [2] = 201 }
            });
        }

        public Employee FindEmployee(string customerAlias, string loginID, string password)
        {
            return Employees.FirstOrDefault(e => string.Equals(e.CustomerAlias, customerAlias, StringComparison.OrdinalIgnoreCase)
                && string.Equals(e.LoginID, loginID, StringComparison.OrdinalIgnoreCase) && e.Password == password);
        }

        public Session OpenSession(Employee employee, string deviceID)
        {
            lock (sync)
            {
                sessions.RemoveAll(s => s.Employee == employee && s.DeviceID == deviceID);
                var session = new Session
                {
                    Employee = employee,
                    DeviceID = deviceID,
                    AccessToken = NewToken(),
                    AccessTokenExpiresUtc = DateTime.UtcNow + AccessTokenLifetime,
                    RefreshToken = NewToken(),
                    RefreshTokenExpiresUtc = DateTime.UtcNow + RefreshTokenLifetime
                };
                sessions.Add(session);
                return session;
            }
        }

        /// <summary>The session of a valid, unexpired access token, else null.</summary>
        public Session FindByAccessToken(string token)
        {
            lock (sync)
            {
                return sessions.FirstOrDefault(s => s.AccessToken == token && s.AccessTokenExpiresUtc > DateTime.UtcNow);
            }
        }

        /// <summary>The session a refresh token belongs to, expired or not.</summary>
        public Session FindByRefreshToken(string token)
        {
            lock (sync)
            {
                return sessions.FirstOrDefault(s => s.RefreshToken == token);
            }
        }

        public void RenewAccessToken(Session session)
        {
            lock (sync)
            {
                session.AccessToken = NewToken();
                session.AccessTokenExpiresUtc = DateTime.UtcNow + AccessTokenLifetime;
            }
        }

        public void CloseSession(Session session)
        {
            lock (sync)
            {
                sessions.Remove(session);
            }
        }

        public int SessionCount(Employee employee)
        {
            lock (sync)
            {
                return sessions.Count(s => s.Employee == employee);
            }
        }

        /// <summary>Ends the life of every access token (and with refreshTokensToo the refresh tokens).</summary>
        public void ExpireTokens(bool refreshTokensToo = false)
        {
            lock (sync)
            {
                foreach (var s in sessions)
                {
                    s.AccessTokenExpiresUtc = DateTime.UtcNow.AddSeconds(-1);
                    if (refreshTokensToo)
                    {
                        s.RefreshTokenExpiresUtc = DateTime.UtcNow.AddSeconds(-1);
                    }
                }
            }
        }

        public static WorkStatus StatusOf(Employee employee)
        {
            var last = employee.Punches.LastOrDefault();
            if (last == null)
            {
                return WorkStatus.Absent;
            }
            return last.Type switch
            {
                TransactionType.ClockOut => WorkStatus.Out,
                TransactionType.StartLunch => WorkStatus.AtLunch,
                TransactionType.StartBreak => WorkStatus.OnBreak,
                _ => WorkStatus.Working
            };
        }

        /// <summary>The punches allowed in each status.</summary>
        public static TransactionType[] AllowedPunches(WorkStatus status)
        {
            return status switch
            {
                WorkStatus.Working => new[] { TransactionType.ClockOut, TransactionType.StartLunch, TransactionType.StartBreak, TransactionType.Transfer },
                WorkStatus.AtLunch => new[] { TransactionType.EndLunch },
                WorkStatus.OnBreak => new[] { TransactionType.EndBreak },
                _ => new[] { TransactionType.ClockIn }
            };
        }

        static string NewToken()
        {
            return Convert.ToHexString(RandomNumberGenerator.GetBytes(24));
        }
    }
}
