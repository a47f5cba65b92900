// Stand-in for a home media server (a UPnP/DLNA MediaServer) serving a folder of media files on 127.0.0.1.
// Usage: dotnet run --project stubs/DlnaServer [-- --urls http://127.0.0.1:5093] --media DIR [--name "Home Media"]
using DlnaServer;

var app = MediaServerApp.Build(args, "http://127.0.0.1:5093");
app.Start();
Console.WriteLine($"DLNA media server stand-in on {string.Join(", ", app.Urls)}; serving {app.Services.GetRequiredService<MediaLibrary>().Root}");
app.WaitForShutdown();
