using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using OneApp.Syrotec.Interfaces;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product.Software;
using OneApp.SharedPlatforms.Interfaces.Software;

namespace OneApp.PageModels.Features.ProductSetup.SoftwareUpdate
{
    public class BackgroundSoftwareUpdateProgressHandler
    {
        // Publish a global, aggregated view for pages to subscribe to.
        // This also provides an initial value to new subscribers to avoid stale statuses.
        public BehaviorSubject<SoftwareUpdateProgress> GlobalUpdateStateChanged { get; } =
            new BehaviorSubject<SoftwareUpdateProgress>(
                new SoftwareUpdateProgress(CommonSoftwareUpdateStatesEnum.None,
                    -1d));

        // Track underlying background managers and their latest progress to compute an aggregated state.
        private readonly List<ISyrotecBackgroundSoftwareUpdateManager> _managers = [];
        private readonly Dictionary<ISyrotecBackgroundSoftwareUpdateManager, SoftwareUpdateProgress> _managerProgress = [];
        private readonly object _lock = new();

        private bool _isListeningForConnectionChanges;

        public void SetupBackgroundManagersProgressHandlers(IProduct product)
        {
            // Once listening has started, no further managers are added until
            // StopListeningForProgressChanges clears the list.
            if (_isListeningForConnectionChanges)
                return;

            if (product is ISyrotecProduct syrotecProduct)
            {
                AddBackgroundSoftwareUpdateManager(syrotecProduct.SyrotecBackgroundSoftwareUpdate);

                // The case manager is added only for combined updates, so progress is then split
                // between two managers.
                if (syrotecProduct.SyrotecBackgroundSoftwareUpdate.SupportsCombinedOta)
                {
                    AddBackgroundSoftwareUpdateManager(syrotecProduct.SyrotecProductCaseManager.ProductCase.BackgroundSoftwareUpdateManager);
                }
            }
        }

        public void StartListeningForProgressChanges()
        {
            if (_isListeningForConnectionChanges)
                return;

            lock (_lock)
            {
                foreach (var manager in _managers)
                {
                    manager.TransferStateChanged += OnManagerStateChanged;
                }

                // Push initial aggregated value
                UpdateGlobalState();
            }

            // The flag is set after the handlers are attached, so a second call racing with this
            // one could attach the handlers twice.
            _isListeningForConnectionChanges = true;
        }

        public void StopListeningForProgressChanges()
        {
            if (!_isListeningForConnectionChanges)
                return;

            lock (_lock)
            {
                foreach (var manager in _managers)
                {
                    // Each handler is removed with the same delegate that was attached, so the
                    // managers stop calling back.
                    manager.TransferStateChanged -= OnManagerStateChanged;
                }

                // Clear out handlers and per-manager state so subsequent runs start fresh
                _managers.Clear();
                // The manager list is emptied here too, so SetupBackgroundManagersProgressHandlers
                // must run again before the next StartListeningForProgressChanges.
                _managerProgress.Clear();
            }

            _isListeningForConnectionChanges = false;
        }

        private void AddBackgroundSoftwareUpdateManager(
            ISyrotecBackgroundSoftwareUpdateManager manager)
        {
            lock (_lock)
            {
                _managers.Add(manager);
                // Initialize with a conservative in-progress snapshot to avoid instantly reporting Finished
                _managerProgress[manager] = new SoftwareUpdateProgress(
                    manager.CurrentUpdateState,
                    -1d); // unknown progress
            }
        }

        private void OnManagerStateChanged(object? sender, SoftwareUpdateProgress progress)
        {
            // Events from senders that are not update managers are ignored.
            if (sender is not ISyrotecBackgroundSoftwareUpdateManager manager)
                return;

            lock (_lock)
            {
                // The snapshot is replaced and the aggregate recomputed under one lock, so
                // concurrent events publish in the order they are applied.
                _managerProgress[manager] = progress;
                UpdateGlobalState();
            }
        }

        private void UpdateGlobalState()
        {
            var aggregatedState = ComputeAggregatedState();
            var aggregatedProgress = ComputeAggregatedProgress();
            // The aggregate carries no unauthorized timeout and always publishes -1.
            var aggregatedUnauthorizedTimeout = -1;
            var progress = new SoftwareUpdateProgress(
                aggregatedState,
                aggregatedProgress,
                aggregatedUnauthorizedTimeout);
            // OnNext runs while the caller holds _lock, so subscribers run inside the lock.
            GlobalUpdateStateChanged.OnNext(progress);
        }

        private CommonSoftwareUpdateStatesEnum ComputeAggregatedState()
        {
            if (_managers.Count == 0)
                return CommonSoftwareUpdateStatesEnum.None;

            // States are read live from the managers, not from _managerProgress, so the stored
            // snapshots affect only the percentage.
            var states = _managers.Select(m => m.CurrentUpdateState).ToList();

            // If anything failed, propagate failed.
            if (states.Any(s => s == CommonSoftwareUpdateStatesEnum.Failed))
                return CommonSoftwareUpdateStatesEnum.Failed;

            // Prioritize unauthorized/in-requirement states to ensure pages show the right guidance
            // when at least one manager indicates it (combined OTA scenarios).
            if (states.Any(s => s == CommonSoftwareUpdateStatesEnum.InstallationApprovalOnHeadphones))
                return CommonSoftwareUpdateStatesEnum.InstallationApprovalOnHeadphones;

            // Approval states are checked before the all-Finished, all-Installing and
            // all-Downloading checks. One manager waiting for approval therefore outranks the
            // others making progress.
            if (states.Any(s => s == CommonSoftwareUpdateStatesEnum.WaitingForInstallationApproval))
                return CommonSoftwareUpdateStatesEnum.WaitingForInstallationApproval;

            // Prefer Finished only when all managers are Finished.
            if (states.All(s => s == CommonSoftwareUpdateStatesEnum.Finished))
                return CommonSoftwareUpdateStatesEnum.Finished;

            // If all managers are Installing, consider overall as Installing
            if (states.All(s => s == CommonSoftwareUpdateStatesEnum.Installing))
                return CommonSoftwareUpdateStatesEnum.Installing;

            // If all managers are Downloading, consider overall as Downloading
            if (states.All(s => s == CommonSoftwareUpdateStatesEnum.Downloading))
                return CommonSoftwareUpdateStatesEnum.Downloading;

            // Prefer user-actionable states before generic transfer/restart flows
            if (states.Any(s => s == CommonSoftwareUpdateStatesEnum.DownloadApprovalOnHeadphones))
                return CommonSoftwareUpdateStatesEnum.DownloadApprovalOnHeadphones;

            if (states.Any(s => s == CommonSoftwareUpdateStatesEnum.WaitingForDownloadApproval))
                return CommonSoftwareUpdateStatesEnum.WaitingForDownloadApproval;

            if (states.Any(s => s == CommonSoftwareUpdateStatesEnum.TransferringToSpeaker))
                return CommonSoftwareUpdateStatesEnum.TransferringToSpeaker;
            if (states.Any(s => s == CommonSoftwareUpdateStatesEnum.Restarting))
                return CommonSoftwareUpdateStatesEnum.Restarting;

            // CheckingForSoftware is reported only when every manager is checking. Any other mix
            // falls through to None.
            if (states.All(s => s == CommonSoftwareUpdateStatesEnum.CheckingForSoftware))
                return CommonSoftwareUpdateStatesEnum.CheckingForSoftware;

            return CommonSoftwareUpdateStatesEnum.None;
        }

        private double ComputeAggregatedProgress()
        {
            // With no managers, progress is 0 while the initial published value carries -1.
            if (_managers.Count == 0)
                return 0.0;

            // Weight progress equally across managers. If a manager is Installing or Downloading,
            // treat its contribution as complete regardless of reported percentage.
            double weightPerManager = 100.0 / _managers.Count;
            double sum = 0.0;

            foreach (var m in _managers)
            {
                double p = 0.0;
                // A stored progress of -1 (unknown) contributes a negative amount to the sum, and
                // the final clamp only limits the total.
                if (_managerProgress.TryGetValue(m, out var sp))
                    p = sp.UpdateProgressInPercentage;

                // Installing and Downloading both count as a full share here, whatever percentage
                // the manager last reported.
                if (((m.CurrentUpdateState == CommonSoftwareUpdateStatesEnum.Installing) || (m.CurrentUpdateState == CommonSoftwareUpdateStatesEnum.Downloading)))
                {
                    p = 100.0;
                }

                // Each manager adds its share in proportion to its percentage. With two managers
                // each share is 50, so 40% and 100% give 20 + 50 = 70.
                sum += p * weightPerManager / 100.0; // contribution equals p * weight /100
            }

            // The clamp keeps the published value within 0 to 100.
            return Math.Clamp(sum, 0.0, 100.0);
        }
    }
}
