/*
 * Messenger message carrying a WeChat SDK response; Sender has no setter, so it stays null.
 */
using Com.Tencent.MM.Opensdk.Modelbase;

using OneApp.Core.Models.Messaging;

namespace OneApp.Utilities.Messaging;

public class WeChatAssociateMessage(BaseResp response) : ITinyMessage {

  #region methods

  public object Sender { get; }

  public BaseResp WeChatResponse { get; } = response;

  #endregion

}
