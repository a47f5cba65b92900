// Stand-in for the WeChat OpenSDK (not served): the link to the WeChat app on the phone.
using Com.Tencent.MM.Opensdk.Modelbase;

namespace Com.Tencent.MM.Opensdk.Openapi;

public interface IWXAPI
{
    bool IsWXAppInstalled { get; }

    bool RegisterApp(string appId);

    bool SendReq(BaseReq req);

    /// <summary>Hands a WeChat request or answer carried by an Android intent to the handler.</summary>
    bool HandleIntent(object intent, IWXAPIEventHandler handler);
}
