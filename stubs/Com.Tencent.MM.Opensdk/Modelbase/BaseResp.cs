// Stand-in for the WeChat OpenSDK (not served): the WeChat app's answer to a request.
namespace Com.Tencent.MM.Opensdk.Modelbase;

public abstract class BaseResp
{
    /// <summary>One of the ErrCode values.</summary>
    public int TheErrCode { get; set; }

    public string ErrStr { get; set; }

    public static class ErrCode
    {
        public const int ErrOk = 0;
        public const int ErrUserCancel = -2;
    }
}
