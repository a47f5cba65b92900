// Stand-in for the WeChat OpenSDK (not served): makes the link to the WeChat app.
namespace Com.Tencent.MM.Opensdk.Openapi;

public static class WXAPIFactory
{
    /// <summary>The context is the caller's Android Context; nothing here needs it or the app id.</summary>
    public static IWXAPI CreateWXAPI(object context, string appId, bool checkSignature)
    {
        return new WXApi();
    }
}
