// Stand-in for the time-clock app's server: runs the MobileApps API on 127.0.0.1.
// Usage: dotnet run --project stubs/TimeClockServer [-- --urls http://127.0.0.1:5080]
using TimeClockServer;

var app = ServerApp.Build(args, "http://127.0.0.1:5080");
app.Start();
Console.WriteLine($"Time-clock server stand-in: {ServerApp.BasePath} on {string.Join(", ", app.Urls)}; test employee {Store.TestCustomerAlias}/{Store.TestLoginID}/{Store.TestPassword}");
app.WaitForShutdown();
