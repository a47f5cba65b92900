// Stand-in for the WeChat OpenSDK (not served): the payment namespace the app imports. A payment
// request sent through this stand-in is never paid: no WeChat app is there to take it.
using Com.Tencent.MM.Opensdk.Modelbase;

namespace Com.Tencent.MM.Opensdk.Modelpay;

public class PayReq : BaseReq
{
}
