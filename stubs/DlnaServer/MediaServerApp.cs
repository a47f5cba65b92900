// Stand-in for a home media server (UPnP MediaServer:1): answers SSDP M-SEARCH on 239.255.255.250:1900 for
// its device type (or ssdp:all / upnp:rootdevice) with its description's address, serves the device
// description with a ContentDirectory:1 service, and answers the ContentDirectory's Browse
// (BrowseDirectChildren, with StartingIndex and RequestedCount; BrowseMetadata) with DIDL-Lite built from
// the folder it is given: sub-folders are containers, audio files are music tracks served from /media.
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace DlnaServer
{
    /// <summary>The folder served: object id "0" is the folder itself, any other id is a path relative to it.</summary>
    public class MediaLibrary(string root, string name)
    {
        public static readonly Dictionary<string, string> AudioTypes = new(StringComparer.OrdinalIgnoreCase)
        {
            [".mp3"] = "audio/mpeg", [".flac"] = "audio/flac", [".wav"] = "audio/wav", [".m4a"] = "audio/mp4", [".ogg"] = "audio/ogg",
        };

        public string Root { get; } = Path.GetFullPath(root);
        public string Name { get; } = name;
        public string Udn { get; } = "uuid:" + new Guid(MD5.HashData(Encoding.UTF8.GetBytes(name + Path.GetFullPath(root))));

        /// <summary>The full path of an object id, or null when it is outside the folder or missing.</summary>
        public string PathOf(string id)
        {
            var full = Path.GetFullPath(id == "0" ? Root : Path.Combine(Root, id));
            return (full == Root || full.StartsWith(Root + Path.DirectorySeparatorChar)) && (Directory.Exists(full) || File.Exists(full)) ? full : null;
        }

        public string IdOf(string path) => path == Root ? "0" : Path.GetRelativePath(Root, path).Replace(Path.DirectorySeparatorChar, '/');

        /// <summary>A folder's children: sub-folders first, then audio files, each by name.</summary>
        public List<string> Children(string folder) =>
            Directory.GetDirectories(folder).Order(StringComparer.OrdinalIgnoreCase)
                .Concat(Directory.GetFiles(folder).Where(f => AudioTypes.ContainsKey(Path.GetExtension(f))).Order(StringComparer.OrdinalIgnoreCase)).ToList();
    }

    public static class MediaServerApp
    {
        const string DeviceType = "urn:schemas-upnp-org:device:MediaServer:1";
        const string ServiceType = "urn:schemas-upnp-org:service:ContentDirectory:1";

        public static WebApplication Build(string[] args, string url)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            if (string.IsNullOrEmpty(builder.Configuration["urls"]))
            {
                builder.WebHost.UseUrls(url);
            }
            var media = builder.Configuration["media"] ?? throw new ArgumentException("--media DIR: the folder of media files to serve");
            if (!Directory.Exists(media)) throw new DirectoryNotFoundException(media);
            var library = new MediaLibrary(media, builder.Configuration["name"] ?? "OneApp Home Media");
            builder.Services.AddSingleton(library);
            var app = builder.Build();

            app.MapGet("/description.xml", (HttpContext http) => Results.Content(Description(library, $"{http.Request.Scheme}://{http.Request.Host}"), "text/xml"));
            app.MapGet("/ContentDirectory/scpd.xml", () => Results.Content(
                "<?xml version=\"1.0\"?><scpd xmlns=\"urn:schemas-upnp-org:service-1-0\"><specVersion><major>1</major><minor>0</minor></specVersion>" +
                "<actionList><action><name>Browse</name></action></actionList></scpd>", "text/xml"));
            app.MapPost("/ContentDirectory/control", async (HttpContext http) =>
            {
                var envelope = XDocument.Parse(await new StreamReader(http.Request.Body).ReadToEndAsync());
                string Arg(string name) => envelope.Descendants().FirstOrDefault(e => e.Name.LocalName == name)?.Value;
                if (envelope.Descendants().All(e => e.Name.LocalName != "Browse")) return Fault(401, "Invalid Action");
                var path = library.PathOf(Arg("ObjectID") ?? "0");
                if (path is null) return Fault(701, "No such object");
                int.TryParse(Arg("StartingIndex"), out var start);
                int.TryParse(Arg("RequestedCount"), out var count);
                var baseUrl = $"{http.Request.Scheme}://{http.Request.Host}";
                List<string> objects;
                int total;
                if (Arg("BrowseFlag") == "BrowseMetadata")
                {
                    objects = [path];
                    total = 1;
                }
                else if (Directory.Exists(path))
                {
                    var children = library.Children(path);
                    total = children.Count;
                    objects = children.Skip(Math.Max(start, 0)).Take(count > 0 ? count : int.MaxValue).ToList();
                }
                else
                {
                    return Fault(710, "No such container");
                }
                var didl = "<DIDL-Lite xmlns=\"urn:schemas-upnp-org:metadata-1-0/DIDL-Lite/\" xmlns:dc=\"http://purl.org/dc/elements/1.1/\" xmlns:upnp=\"urn:schemas-upnp-org:metadata-1-0/upnp/\">" +
                           string.Concat(objects.Select(o => Didl(library, o, baseUrl))) + "</DIDL-Lite>";
                var body = "<?xml version=\"1.0\" encoding=\"utf-8\"?><s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\" s:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\"><s:Body>" +
                           $"<u:BrowseResponse xmlns:u=\"{ServiceType}\"><Result>{SecurityElement.Escape(didl)}</Result><NumberReturned>{objects.Count}</NumberReturned>" +
                           $"<TotalMatches>{total}</TotalMatches><UpdateID>1</UpdateID></u:BrowseResponse></s:Body></s:Envelope>";
                return Results.Content(body, "text/xml; charset=\"utf-8\"");
            });
            app.MapGet("/media/{**id}", (string id) =>
                library.PathOf(id) is { } file && File.Exists(file) ? Results.File(file, MediaLibrary.AudioTypes[Path.GetExtension(file)], enableRangeProcessing: true) : Results.NotFound());

            app.Lifetime.ApplicationStarted.Register(() => _ = AnswerSearchesAsync(library, app.Urls.First(), app.Lifetime.ApplicationStopping));
            return app;
        }

        static string Description(MediaLibrary library, string baseUrl) =>
            "<?xml version=\"1.0\"?><root xmlns=\"urn:schemas-upnp-org:device-1-0\"><specVersion><major>1</major><minor>0</minor></specVersion>" +
            $"<URLBase>{baseUrl}/</URLBase><device><deviceType>{DeviceType}</deviceType><friendlyName>{SecurityElement.Escape(library.Name)}</friendlyName>" +
            "<manufacturer>OneApp stand-in</manufacturer><modelName>Folder media server</modelName>" +
            $"<UDN>{library.Udn}</UDN><serviceList><service><serviceType>{ServiceType}</serviceType>" +
            "<serviceId>urn:upnp-org:serviceId:ContentDirectory</serviceId><SCPDURL>/ContentDirectory/scpd.xml</SCPDURL>" +
            "<controlURL>/ContentDirectory/control</controlURL><eventSubURL>/ContentDirectory/event</eventSubURL></service></serviceList></device></root>";

        static string Didl(MediaLibrary library, string path, string baseUrl)
        {
            var id = SecurityElement.Escape(library.IdOf(path));
            var parent = path == library.Root ? "-1" : SecurityElement.Escape(library.IdOf(Path.GetDirectoryName(path)!));
            var title = SecurityElement.Escape(path == library.Root ? library.Name : Path.GetFileNameWithoutExtension(path));
            if (Directory.Exists(path))
            {
                return $"<container id=\"{id}\" parentID=\"{parent}\" restricted=\"1\" childCount=\"{library.Children(path).Count}\">" +
                       $"<dc:title>{title}</dc:title><upnp:class>object.container.storageFolder</upnp:class></container>";
            }
            var mime = MediaLibrary.AudioTypes[Path.GetExtension(path)];
            var folder = SecurityElement.Escape(Path.GetFileName(Path.GetDirectoryName(path)));
            var resource = $"{baseUrl}/media/{string.Join('/', library.IdOf(path).Split('/').Select(Uri.EscapeDataString))}";
            return $"<item id=\"{id}\" parentID=\"{parent}\" restricted=\"1\"><dc:title>{title}</dc:title><dc:creator>Unknown artist</dc:creator>" +
                   $"<upnp:artist>Unknown artist</upnp:artist><upnp:album>{folder}</upnp:album><upnp:class>object.item.audioItem.musicTrack</upnp:class>" +
                   $"<res protocolInfo=\"http-get:*:{mime}:*\" size=\"{new FileInfo(path).Length}\">{SecurityElement.Escape(resource)}</res></item>";
        }

        static IResult Fault(int code, string description) => Results.Content(
            "<?xml version=\"1.0\"?><s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><s:Fault><faultcode>s:Client</faultcode><faultstring>UPnPError</faultstring>" +
            $"<detail><UPnPError xmlns=\"urn:schemas-upnp-org:control-1-0\"><errorCode>{code}</errorCode><errorDescription>{description}</errorDescription></UPnPError></detail></s:Fault></s:Body></s:Envelope>",
            "text/xml", statusCode: 500);

        /// <summary>Answers each M-SEARCH for this device's type (or ssdp:all, upnp:rootdevice) to its sender.</summary>
        static async Task AnswerSearchesAsync(MediaLibrary library, string baseUrl, CancellationToken stopping)
        {
            var group = IPAddress.Parse("239.255.255.250");
            using var client = new UdpClient { ExclusiveAddressUse = false };
            client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            client.Client.Bind(new IPEndPoint(IPAddress.Any, 1900));
            client.JoinMulticastGroup(group);
            while (!stopping.IsCancellationRequested)
            {
                UdpReceiveResult received;
                try
                {
                    received = await client.ReceiveAsync(stopping);
                }
                catch (OperationCanceledException)
                {
                    return;
                }
                var lines = Encoding.ASCII.GetString(received.Buffer).Split("\r\n");
                if (!lines[0].StartsWith("M-SEARCH", StringComparison.OrdinalIgnoreCase)) continue;
                var st = lines.Skip(1).Select(l => l.Split(':', 2)).Where(p => p.Length == 2 && p[0].Trim().Equals("ST", StringComparison.OrdinalIgnoreCase))
                    .Select(p => p[1].Trim()).FirstOrDefault();
                if (st is not (DeviceType or "ssdp:all" or "upnp:rootdevice")) continue;
                var type = st == "upnp:rootdevice" ? st : DeviceType;
                var answer = "HTTP/1.1 200 OK\r\nCACHE-CONTROL: max-age=1800\r\nEXT:\r\n" +
                             $"LOCATION: {baseUrl}/description.xml\r\nSERVER: OneApp/1.0 UPnP/1.0 DlnaServer/1.0\r\n" +
                             $"ST: {type}\r\nUSN: {library.Udn}::{type}\r\n\r\n";
                var bytes = Encoding.ASCII.GetBytes(answer);
                await client.SendAsync(bytes, bytes.Length, received.RemoteEndPoint);
            }
        }
    }
}
