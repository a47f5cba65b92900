/*
 * Messenger message WXEntryActivity publishes with a WeChat sign-in response; Sender is never set,
 * so it stays null.
 */
using Com.Tencent.MM.Opensdk.Modelbase;

using OneApp.Core.Models.Messaging;

namespace OneApp.Utilities.Messaging;

public class WeChatSignedInMessage(BaseResp response) : ITinyMessage {

  #region methods

  public object Sender { get; }

  public BaseResp WeChatResponse { get; } = response;

  #endregion

}
