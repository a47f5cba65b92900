/*
 * A volume variant of the up/down control. It subscribes to the selected product's volume stream
 * and shows image one when unmuted and image two when muted. The subscription and its scheduler
 * are kept in a list and disposed in OnUnload after the base cleanup.
 */
namespace OneApp.Views.ProductControl.Remote
{
    using System;
    using System.Collections.Generic;
    using OneApp.Utilities.Extensions;
    using OneApp.Utilities.Threading;
    using System.Reactive.Linq;
    using OneApp.Core.Models.Product.Sound;
    using OneApp.ViewModels.ProductControl.Remote;

    public class RemoteUpDownVolumeControl : RemoteUpDownControl
    {
        private readonly List<IDisposable> _subscriptionDisposables = new List<IDisposable>();

        public RemoteUpDownVolumeControl(RemoteUpDownControlViewModel viewModel)
            : base(viewModel)
        {
            // Observed on a dedicated event loop thread, so the handler moves UI changes to the
            // main thread. The subscription and that thread are disposed in OnUnload.
            var scheduler = new System.Reactive.Concurrency.EventLoopScheduler();
            _subscriptionDisposables.Add(viewModel.SelectedProduct.Volume.VolumeObservable
                .ObserveOn(scheduler)
                .GuardedSubscribe(RaiseVolumeChanged));
            _subscriptionDisposables.Add(scheduler);
        }

        public override void OnUnload()
        {
            base.OnUnload();
            // Clearing after disposing means a second OnUnload finds nothing to dispose again.
            _subscriptionDisposables.ForEach(d => d.Dispose());
            _subscriptionDisposables.Clear();
        }

        private void RaiseVolumeChanged(VolumeData eArgs)
        {
            // The update runs on the main thread because the handler is called on the scheduler's
            // own thread. Muted shows the second image, while unmuted shows the first.
            UiContext.InvokeOnMainThread(() =>
            {
                ImageStateOne.IsVisible = !eArgs.VolumeMuted;
                // Without a second state, muting only hides the first image and nothing replaces
                // it.
                if (ImageStateTwo != null)
                {
                    ImageStateTwo.IsVisible = eArgs.VolumeMuted;
                }
            });
        }
    }
}
