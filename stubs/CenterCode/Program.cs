// Stand-in for CenterCode, the beta-feedback service a Mozart beta tester's report goes to: it keeps the tickets it is
// sent (POST /api, the app's CenterCodeMozartDto) and the files attached to them (POST /attachments/{ticket}/fileElements/{key},
// multipart), and lists them (GET /api). The apiKey query value is kept with each ticket as sent.
// Usage: dotnet run --project stubs/CenterCode [-- --urls http://127.0.0.1:5095]; point the app at it with
// ONEAPP_CENTERCODE_URL=http://127.0.0.1:5095/api and ONEAPP_CENTERCODE_ATTACHMENT_URL=http://127.0.0.1:5095/attachments/
using System.Text.Json.Nodes;

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseUrls(builder.Configuration["urls"] ?? "http://127.0.0.1:5095");
builder.Logging.ClearProviders();
var app = builder.Build();
var tickets = new List<JsonObject>();

app.Use(async (http, next) =>
{
    Console.WriteLine($"{http.Request.Method} {http.Request.Path}");
    await next();
});

app.MapPost("/api", (JsonObject ticket, string apiKey) =>
{
    lock (tickets)
    {
        ticket["id"] = $"{tickets.Count + 1}";
        ticket["key"] = $"BETA-{tickets.Count + 1}";
        ticket["status"] = "Open";
        ticket["description"] = (string)ticket["summary"] ?? (string)ticket["Summary"];
        ticket["apiKey"] = apiKey;
        ticket["attachments"] = new JsonArray();
        tickets.Add(ticket);
        return Results.Json(new { id = (string)ticket["id"], key = (string)ticket["key"], status = "Open", description = (string)ticket["description"] });
    }
});

app.MapPost("/attachments/{ticketId}/fileElements/{feedbackKey?}", async (HttpRequest request, string ticketId) =>
{
    var files = request.HasFormContentType ? (await request.ReadFormAsync()).Files : null;
    lock (tickets)
    {
        var ticket = tickets.FirstOrDefault(t => (string)t["id"] == ticketId);
        if (ticket is null || files is null || files.Count == 0)
        {
            return Results.NotFound(new { result = false });
        }
        foreach (var file in files)
        {
            ((JsonArray)ticket["attachments"]).Add(new JsonObject { ["name"] = file.FileName ?? file.Name, ["length"] = file.Length });
        }
        return Results.Json(new { result = true });
    }
});

app.MapGet("/api", () => { lock (tickets) { return Results.Json(tickets); } });

app.Start();
Console.WriteLine($"CenterCode stand-in on {string.Join(", ", app.Urls)}");
app.WaitForShutdown();
