using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Home.Trigger;

namespace OneApp.Dratedex.Api.Home;

/// <summary>
/// The product's home service ("RalvinexHome/"): the trigger profile is read whole from
/// "{service path}triggerProfile", and its timer list link leads to the alarms.
/// </summary>
public class HomeApi
{
    public const string ServiceName = "RalvinexHome";

    private readonly BnrProtocolApi _protocolApi;
    private readonly string _servicePath;

    public HomeApi(BnrProtocolApi protocolApi, string servicePath)
    {
        _protocolApi = protocolApi;
        _servicePath = servicePath;
    }

    public BnrRequest<TriggerProfile> GetTriggerProfile()
    {
        return new BnrLink<TriggerProfile>("triggerProfile")
            .BindParentContext(_protocolApi, "/" + _servicePath)
            .GetRequestBuilder()
            .UseGet()
            .UnwrapResponse(false)
            .Build();
    }

    public override string ToString()
    {
        return _protocolApi?.ToString() ?? "?";
    }
}
