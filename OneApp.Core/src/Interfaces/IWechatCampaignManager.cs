/*
 * A single asynchronous entry point that starts a WeChat check.
 */
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces;

public interface IWechatCampaignManager
{
    Task StartWeChatCheckAsync();
}
