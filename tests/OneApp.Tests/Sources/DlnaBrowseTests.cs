using System.Net;
using System.Net.Http;
using System.Security;
using System.Text;
using OneApp.Core.Models.Http;
using OneApp.Sources.Dlna.Api;
using OneApp.Sources.Dlna.Models;
using Xunit;

namespace OneApp.Tests.Sources;

public class DlnaBrowseTests
{
    private static readonly Uri ControlUrl = new("http://127.0.0.1:49152/ContentDirectory/control");

    private static HttpResponseMessage BrowseAnswer(string didl) => new(HttpStatusCode.OK)
    {
        Content = new StringContent(
            "<?xml version=\"1.0\"?><s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>" +
            "<u:BrowseResponse xmlns:u=\"urn:schemas-upnp-org:service:ContentDirectory:1\">" +
            $"<Result>{SecurityElement.Escape(didl)}</Result><NumberReturned>2</NumberReturned><TotalMatches>2</TotalMatches><UpdateID>1</UpdateID>" +
            "</u:BrowseResponse></s:Body></s:Envelope>", Encoding.UTF8, "text/xml")
    };

    [Fact]
    public async Task BrowseSendsTheSoapActionAndReadsContainersAndTheBestAudioResourceOfItems()
    {
        const string didl =
            "<DIDL-Lite xmlns=\"urn:schemas-upnp-org:metadata-1-0/DIDL-Lite/\" xmlns:dc=\"http://purl.org/dc/elements/1.1/\" xmlns:upnp=\"urn:schemas-upnp-org:metadata-1-0/upnp/\">" +
            "<container id=\"12$3\" parentID=\"12\" childCount=\"4\"><dc:title>Jazz</dc:title><upnp:class>object.container.storageFolder</upnp:class></container>" +
            "<item id=\"12$7\" parentID=\"12\"><dc:title>So What</dc:title><upnp:artist>Miles Davis</upnp:artist><upnp:album>Kind of Blue</upnp:album>" +
            "<upnp:class>object.item.audioItem.musicTrack</upnp:class>" +
            "<res protocolInfo=\"http-get:*:audio/mpeg:*\" bitrate=\"40000\">http://127.0.0.1:49152/t/7.mp3</res>" +
            "<res protocolInfo=\"http-get:*:audio/flac:*\" bitsPerSample=\"24\">http://127.0.0.1:49152/t/7.flac</res>" +
            "<res protocolInfo=\"http-get:*:image/jpeg:*\">http://127.0.0.1:49152/a/7.jpg</res>" +
            "</item></DIDL-Lite>";
        var handler = new RecordingHandler(_ => BrowseAnswer(didl));
        var api = new DlnaApi(new HttpRequestExecutor(new HandlerClientFactory(handler)));

        var objects = (await api.Browse.BrowseItemsAsync(ControlUrl, "12", 50)).ToList();

        var (request, body) = Assert.Single(handler.Requests);
        Assert.Equal(HttpMethod.Post, request.Method);
        Assert.Equal("\"urn:schemas-upnp-org:service:ContentDirectory:1#Browse\"", request.Headers.GetValues("SOAPAction").Single());
        Assert.Contains("<ObjectID>12</ObjectID>", body);
        Assert.Contains("<BrowseFlag>BrowseDirectChildren</BrowseFlag>", body);
        Assert.Contains("<StartingIndex>50</StartingIndex>", body);
        Assert.Contains("<RequestedCount>50</RequestedCount>", body);

        Assert.Equal(2, objects.Count);
        var folder = Assert.IsType<MediaContainer>(objects[0]);
        Assert.Equal(("12$3", "Jazz", DlnaType.Folder), (folder.ContentId, folder.Title, folder.Type));
        var track = Assert.IsType<MediaItem>(objects[1]);
        Assert.Equal((DlnaType.Track, "Miles Davis", "Kind of Blue"), (track.Type, track.Artist, track.Album));
        Assert.Equal(("http://127.0.0.1:49152/t/7.flac", "audio/flac"), (track.StreamUri, track.StreamType));
        Assert.All(objects, o => Assert.Equal(ControlUrl, o.ContentUri));
    }

    [Fact]
    public async Task AFailedBrowseGivesNullAndAnEmptyContainerAnEmptyList()
    {
        var failing = new DlnaApi(new HttpRequestExecutor(new HandlerClientFactory(new RecordingHandler(_ => new HttpResponseMessage(HttpStatusCode.InternalServerError)))));
        var empty = new DlnaApi(new HttpRequestExecutor(new HandlerClientFactory(new RecordingHandler(_ => BrowseAnswer("<DIDL-Lite xmlns=\"urn:schemas-upnp-org:metadata-1-0/DIDL-Lite/\"/>")))));

        Assert.Null(await failing.Browse.BrowseItemsAsync(ControlUrl));
        Assert.Empty(await empty.Browse.BrowseItemsAsync(ControlUrl));
    }

    [Fact]
    public void OfTwoResourcesOfEqualDepthTheHigherBitRateIsKept()
    {
        var item = MediaItem.Create(System.Xml.Linq.XElement.Parse(
            "<item id=\"12$8\" parentID=\"12\">" +
            "<res protocolInfo=\"http-get:*:audio/mpeg:*\" bitrate=\"40000\">http://127.0.0.1:49152/t/8-320.mp3</res>" +
            "<res protocolInfo=\"http-get:*:audio/mpeg:*\" bitrate=\"16000\">http://127.0.0.1:49152/t/8-128.mp3</res>" +
            "</item>"));

        Assert.Equal("http://127.0.0.1:49152/t/8-320.mp3", item.StreamUri);
    }
}
