/*
 * Implements IWeChatAuthenticationManager without any WeChat calls. Both async methods log "Not
 * supported" at debug level, wait 100 ms and return an error result with the text "Not Supported",
 * and OpenCompetitionURL does nothing. CustomCommand and FeatureFlag are plain properties that
 * nothing in this class reads.
 */
using System;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Managers.Social;
using OneApp.Utilities.Extensions;
using System.Windows.Input;
using OneApp.Logging;
using OneApp.Core.Models.FeatureFlags;

namespace OneApp.Managers.Social
{
    public class WeChatAuthenticationManagerSimulator : IWeChatAuthenticationManager
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(WeChatAuthenticationManagerSimulator));

        public ICommand CustomCommand { get; set; }
        public FeatureFlag FeatureFlag { get; set; }

        public async Task<ExternalProviderSignInResult> GetAccessTokenAsync()
        {
            _logger.Debug(() => "Not supported");

            // Task.Delay makes the returned task complete after about 100 ms instead of
            // synchronously.
            await Task.Delay(100);

            return new ExternalProviderSignInResult(SignInResultError.CreateError("Not Supported"));
        }

        public async Task<ExternalProviderSignInResult> LogInAsync()
        {
            _logger.Debug(() => "Not supported");

            await Task.Delay(100);

            return new ExternalProviderSignInResult(SignInResultError.CreateError("Not Supported"));
        }

        public void OpenCompetitionURL()
        {

        }


    }
}
