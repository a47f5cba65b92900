// Stand-in for the OneApp cloud: runs its identity endpoints and api/v1 on 127.0.0.1.
// Usage: dotnet run --project stubs/OneAppCloud [-- --urls http://127.0.0.1:5090]
using OneAppCloud;

var app = CloudApp.Build(args, "http://127.0.0.1:5090");
app.Start();
Console.WriteLine($"OneApp cloud stand-in on {string.Join(", ", app.Urls)}; test account {Store.TestEmail} / {Store.TestPassword}");
app.WaitForShutdown();
