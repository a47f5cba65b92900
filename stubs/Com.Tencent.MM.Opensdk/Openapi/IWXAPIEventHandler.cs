// Stand-in for the WeChat OpenSDK (not served): what receives the WeChat app's requests and answers.
using Com.Tencent.MM.Opensdk.Modelbase;

namespace Com.Tencent.MM.Opensdk.Openapi;

public interface IWXAPIEventHandler
{
    void OnReq(BaseReq req);

    void OnResp(BaseResp resp);
}
