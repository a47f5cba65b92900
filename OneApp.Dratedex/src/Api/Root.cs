/*
 * Root wires up the device API from a fixed list of named services. ProcessServices walks that
 * list and turns each recognised name into a sub-API bound to the current ProtocolApi, and it
 * turns the "Ping" entry into the link that BuildPingRequest uses. BindBnrContext swaps in a new
 * protocol API and runs the same walk again, so every sub-API and the ping link are recreated
 * against it. A sub-API property stays unset if no service in the list carries its name.
 */
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Content;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Device;
using OneApp.Dratedex.Api.Home;
using OneApp.Dratedex.Api.Input;
using OneApp.Dratedex.Api.OneWay;
using OneApp.Dratedex.Api.Security;
using OneApp.Dratedex.Api.Zone;

namespace OneApp.Dratedex.Api;

/// <summary>
/// Represents the Root object of the device API.
/// Create it via <see cref="BuildInstance"/>, which sets up the service APIs and the ping link.
/// </summary>
public class Root : IBnrObject
{
    // API links
    private BnrLink<EmptyBody>? _pingLink;

    /// <summary>
    /// ProcessServices reads both ProtocolApi and Services, so it has to run after both
    /// assignments.
    /// </summary>
    private Root(BnrProtocolApi protocolApi, List<Service> services)
    {
        ProtocolApi = protocolApi;
        Services = services;
        ProcessServices();
    }

    public List<Service>? Services { get; private set; }

    public BnrProtocolApi ProtocolApi { get; private set; }

    public ContentApi ContentApi { get; private set; }

    public DeviceApi DeviceApi { get; private set; }

    public HomeApi HomeApi { get; private set; }

    public ZoneApi ZoneApi { get; private set; }

    public OneWayApi OneWayApi { get; private set; }

    public SecurityApi SecurityApi { get; private set; }

    public InputApi InputApi { get; private set; }

    /// <summary>
    /// Each name here must equal the nameof a BnrRootServices member, or ProcessServices skips it.
    /// Only the Device, Home and Content paths are passed on to their APIs. The Ping path is used
    /// as the link target and has no trailing slash.
    /// </summary>
    public static Root BuildInstance(BnrProtocolApi protocolApi)
    {
        var services = new List<Service>
        {
            new("RalvinexDevice", "RalvinexDevice/"),
            new("RalvinexHome", "RalvinexHome/"),
            new("RalvinexContent", "RalvinexContent/"),
            new("RalvinexZone", "RalvinexZone/"),
            new("RalvinexSecurity", "RalvinexSecurity/"),
            new("RalvinexOneWay", "RalvinexOneWay/"),
            new("RalvinexInput", "RalvinexInput/"),
            new("Ping", "Ping")
        };

        return new Root(protocolApi, services);
    }

    /// <summary>
    /// Returns null while _pingLink is unset, which happens when no "Ping" service has been
    /// processed.
    /// </summary>
    public BnrRequest<EmptyBody>? BuildPingRequest()
    {
        return _pingLink?.GetRequestBuilder().UseGet().Build();
    }

    /// <summary>
    /// Sets the new ProtocolApi before rebuilding, so the sub-API properties and the ping link are
    /// all replaced by new instances created with the new protocol API.
    /// </summary>
    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        ProtocolApi = protocolApi;

        ProcessServices();
    }

    private void ProcessServices()
    {
        if (Services != null)
        {
            foreach (var service in Services)
            {
                // Matching is by exact name, and any name not handled here is ignored. If a name
                // appears twice in Services, the later entry overwrites the earlier one.
                switch (service.Name)
                {
                    case nameof(BnrRootServices.RalvinexContent):
                        ContentApi = new ContentApi(ProtocolApi, service.Path);
                        break;
                    case nameof(BnrRootServices.RalvinexDevice):
                        DeviceApi = new DeviceApi(ProtocolApi, service.Path);
                        break;
                    case nameof(BnrRootServices.RalvinexHome):
                        HomeApi = new HomeApi(ProtocolApi, service.Path);
                        break;
                    case nameof(BnrRootServices.RalvinexZone):
                        // Zone, Security, OneWay and Input are created from the protocol API
                        // alone, with no service path.
                        ZoneApi = new ZoneApi(ProtocolApi);
                        break;
                    case nameof(BnrRootServices.RalvinexSecurity):
                        SecurityApi = new SecurityApi(ProtocolApi);
                        break;
                    case nameof(BnrRootServices.RalvinexOneWay):
                        OneWayApi = new OneWayApi(ProtocolApi);
                        break;
                    case nameof(BnrRootServices.RalvinexInput):
                        InputApi = new InputApi(ProtocolApi);
                        break;
                    case nameof(BnrRootServices.Ping):
                        // The ping link is bound to the parent context at "/" instead of sharing a
                        // sub-API's path.
                        _pingLink = new BnrLink<EmptyBody>
                            (service.Path)
                            .BindParentContext(ProtocolApi, "/");
                        break;
                }
            }
        }
    }
}
