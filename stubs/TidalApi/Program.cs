// Stand-in for the TIDAL music service: its login page, auth (token, user) and the API v1 calls the app makes.
// Usage: dotnet run --project stubs/TidalApi [-- --urls http://127.0.0.1:5091] [--subscription PREMIUM]
// Without --subscription the test user has no active subscription.
using TidalApi;

var app = TidalApp.Build(args, "http://127.0.0.1:5091");
app.Start();
Console.WriteLine($"TIDAL stand-in on {string.Join(", ", app.Urls)}; test user {Catalogue.TestUsername} / {Catalogue.TestPassword}");
app.WaitForShutdown();
