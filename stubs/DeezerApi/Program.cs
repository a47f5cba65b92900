// Stand-in for the Deezer music service: its web API as the app calls it, and the token endpoint the cloud asks.
// Usage: dotnet run --project stubs/DeezerApi [-- --urls http://127.0.0.1:5092] [--premium true]
// Without --premium the test user is on the free tier.
using DeezerApi;

var app = DeezerApp.Build(args, "http://127.0.0.1:5092");
app.Start();
Console.WriteLine($"Deezer stand-in on {string.Join(", ", app.Urls)}; test user {DeezerCatalogue.TestUsername} / {DeezerCatalogue.TestPassword}");
app.WaitForShutdown();
