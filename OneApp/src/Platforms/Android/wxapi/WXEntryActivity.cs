/*
 * Activity the WeChat SDK opens to return results of requests the app started. OnCreate resolves
 * services, creates and registers the SDK API with the configured app id and hands it the
 * launching intent. The SDK then calls OnReq or OnResp on this handler; both close the activity. A
 * sign-in response is published on the messenger as WeChatSignedInMessage.
 */
using Android.App;
using Android.Content;
using Android.OS;

using AndroidX.AppCompat.App;

using Com.Tencent.MM.Opensdk.Modelbase;
using Com.Tencent.MM.Opensdk.Modelmsg;
using Com.Tencent.MM.Opensdk.Openapi;

using OneApp.Controls.Helpers;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Services;
using OneApp.Logging;
using OneApp.Utilities.Messaging;

namespace OneApp.Platforms.Android.wxapi;

/* This is required. IWXAPIEventHandler */
/* https://stackoverflow.com/questions/15970382/why-does-wxentryactivity-and-wxpayentryactivity-need-to-be-at-unbound-root-of-t */
[Activity(Exported = true, Name = "com.belrera.OneApp.wxapi.WXEntryActivity")]
public class WXEntryActivity : AppCompatActivity, IWXAPIEventHandler {

  private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(WXEntryActivity));

  #region fields

  // Irrelevant but added for good practice.. no immediate action would/should be based on any request from Wechat.
  private IAppConfiguration _appConfiguration;

  private ITinyMessengerHub _tinyMessenger;

  /// <summary>
  /// Created in OnCreate; null-checked in OnNewIntent in case an intent arrives first.
  /// </summary>
  private IWXAPI _api;

  #endregion

  #region methods

  /// <summary>
  /// Requests from WeChat are only logged; no action follows.
  /// </summary>
  public void OnReq(BaseReq req) {
    _logger.Info("Request completed: " + req);
    this.Finish();
  }

  public void OnResp(BaseResp resp) {
    _logger.Info("Respond completed: " + resp);

    // Only sign-in responses are forwarded, as the whole response, so subscribers must check its
    // error code.
    switch (resp) {
      case SendAuth.Resp authResp:
        _logger.Info("WeChat auth code received");
        _tinyMessenger?.Publish(new WeChatSignedInMessage(authResp));
        break;
    }

    this.Finish();
  }

  protected override void OnNewIntent(Intent intent) {
    base.OnNewIntent(intent);

    // Gets called via a intent from onResp
    this.Intent = intent;
    _api?.HandleIntent(this.Intent, this);
  }

  protected override void OnCreate(Bundle savedInstanceState) {
    base.OnCreate(savedInstanceState);

    _appConfiguration = ServiceHelper.GetService<IAppConfiguration>();
    _tinyMessenger = ServiceHelper.GetService<ITinyMessengerHub>();

    _api = WXAPIFactory.CreateWXAPI(this, _appConfiguration.WeChatApplicationId, false);
    _api.RegisterApp(_appConfiguration.WeChatApplicationId);
    _api.HandleIntent(this.Intent, this);
  }

  #endregion

}
