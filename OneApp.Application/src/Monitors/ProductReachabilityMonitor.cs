/*
 * Watches the reachability of one supplied product. It passes each change on through
 * IsReachableChanged and shows at most one lost-connection notification per outage. The flag that
 * blocks repeat notifications is cleared whenever the product is seen as reachable.
 * SupplyWithProduct must come before Load, and the product should not be swapped before Unload,
 * because Unload detaches from whatever product is current.
 */
using System;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Messaging;
using OneApp.Strings;

// ReSharper disable once CheckNamespace
namespace OneApp.Application.Monitors
{
    public class ProductReachabilityMonitor
    {
        private readonly INotificationManager _notificationService;

        private IProduct _product;
        /// <summary>
        /// Set once a notification is shown and cleared only by ResetNotificationIfConnected.
        /// </summary>
        private bool _hasShownNotification;

        public event EventHandler<bool> IsReachableChanged;

        /// <summary>
        /// Without a notification manager the monitor still raises events but never shows a
        /// notification.
        /// </summary>
        public ProductReachabilityMonitor(INotificationManager notificationManager = null)
        {
            _notificationService = notificationManager;
        }

        /// <summary>
        /// Reads false when no product has been supplied.
        /// </summary>
        public bool IsReachable => _product?.IsReachable ?? false;

        public void SupplyWithProduct(IProduct product)
        {
            _product = product;
        }

        public void Load()
        {
            ResetNotificationIfConnected();

            if (_product is not null)
            {
                _product.IsReachableChanged += OnReachabilityChanged;
            }
        }

        public void Unload()
        {
            if (_product is not null)
            {
                _product.IsReachableChanged -= OnReachabilityChanged;
            }
        }

        private void OnReachabilityChanged(object sender, Core.Events.ProductEventArgs e)
        {
            var isReachable = e.Product.IsReachable;
            // Clearing the flag before notifying re-arms the notification, so the next loss of
            // connection is shown again.
            ResetNotificationIfConnected();
            IsReachableChanged?.Invoke(this, isReachable);
            NotifyIfNeeded(isReachable);
        }

        private void NotifyIfNeeded(bool isReachable)
        {
            if (_notificationService is not null && !_hasShownNotification && !isReachable)
            {
                // Falls back to the generic text when the product has no friendly name.
                var notification = new NotificationMessage(
                    string.IsNullOrEmpty(_product?.FriendlyName)
                        ? FeatureResources.GeneralLostConnectionToProduct
                        : FeatureResources.GeneralLostConnectionToXXX.SafeFormat(_product?.FriendlyName),
                    NotificationType.Info);

                _notificationService.ShowNotification(notification);
                _hasShownNotification = true;
            }
        }

        private void ResetNotificationIfConnected()
        {
            if (IsReachable)
            {
                _hasShownNotification = false;
            }
        }
    }
}
