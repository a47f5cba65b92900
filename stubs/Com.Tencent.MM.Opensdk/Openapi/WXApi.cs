// Stand-in for the WeChat OpenSDK (not served): a phone without the WeChat app. The app can't be
// registered with, nothing can be sent to it and no intent carries an answer from it, so the
// sign-in ends as "not installed" and no user is ever signed in.
using Com.Tencent.MM.Opensdk.Modelbase;

namespace Com.Tencent.MM.Opensdk.Openapi;

internal sealed class WXApi : IWXAPI
{
    public bool IsWXAppInstalled => false;

    public bool RegisterApp(string appId) => false;

    public bool SendReq(BaseReq req) => false;

    public bool HandleIntent(object intent, IWXAPIEventHandler handler) => false;
}
