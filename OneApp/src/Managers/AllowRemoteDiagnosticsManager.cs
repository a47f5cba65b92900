/*
 * Reads and changes the account's consent to remote diagnostics through the repository, and tells
 * the user when a change fails. Reading falls back to a default consent when the repository has
 * none; enabling stores consent for a number of hours, while disabling deletes it.
 */
using OneApp.Cloud;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Support;
using OneApp.Logging;
using OneApp.Strings;

namespace OneApp.Managers
{
    public class AllowRemoteDiagnosticsManager : IAllowRemoteDiagnosticsManager
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(AllowRemoteDiagnosticsManager));
        /// <summary>
        /// Both dependencies are wrapped in Lazy and only resolved on first use through the
        /// properties below.
        /// </summary>
        private readonly Lazy<INotificationManager> _notificationManager;
        private readonly Lazy<IRepository> _repository;

        public AllowRemoteDiagnosticsManager(Lazy<INotificationManager> notificationManager, Lazy<IRepository> repository)
        {
            _notificationManager = notificationManager;
            _repository = repository;
        }

        private INotificationManager NotificationManager => _notificationManager.Value;

        private IRepository Repository => _repository.Value;

        public async Task<AccountConsent> GetIsAllowedRemoteDiagnosticsAsync()
        {
            return await Repository.GetAllowRemoteDiagnosticsConsentAsync() ?? AccountConsent.CreateDefault();
        }

        /// <summary>
        /// Returns the repository's success flag unchanged; the error notification is shown only on
        /// false, so callers need not report the failure again.
        /// </summary>
        public async Task<bool> UpdateAllowRemoteDiagnosticsAsync(bool isEnabled, int hours)
        {
            bool isSuccess = await UpdateAsync(isEnabled, hours);
            if (!isSuccess)
            {
                NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.AllowRemoteDiagnosticsErrorNotification, NotificationType.Error));
            }

            return isSuccess;
        }

        private async Task<bool> UpdateAsync(bool isEnabled, int hours)
        {
            if (isEnabled)
            {
                return await Repository.PutAllowRemoteDiagnosticsConsentAsync(true, hours);
            }

            // Disabling removes the consent, so the hours argument is ignored on this path.
            return await Repository.DeleteAllowRemoteDiagnosticsConsentAsync();
        }
    }
}
