// Stand-in for the WeChat OpenSDK (not served): a request the app sends to the WeChat app.
namespace Com.Tencent.MM.Opensdk.Modelbase;

public abstract class BaseReq
{
}
