// Stand-in for the WeChat OpenSDK (not served): the sign-in request and its answer.
using Com.Tencent.MM.Opensdk.Modelbase;

namespace Com.Tencent.MM.Opensdk.Modelmsg;

public static class SendAuth
{
    public class Req : BaseReq
    {
        public string Scope { get; set; }

        public string State { get; set; }
    }

    public class Resp : BaseResp
    {
        /// <summary>The one-time code the app swaps for an access token.</summary>
        public string Code { get; set; }
    }
}
