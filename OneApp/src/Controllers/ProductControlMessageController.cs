/*
 * Publishes a status text through TextBehavior. A sticky message stays until it is replaced, and a
 * temporary message can cover it for a set time. Each SetMessage call cancels and disposes the
 * pending timer first, so only the latest temporary message can revert the text.
 */
using System;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Utilities.Threading;

namespace OneApp.Controllers
{
    public class ProductControlMessageController
    {
        public BehaviorSubject<string> TextBehavior { get; } = new(null);

        private string _stickyMessage;
        private CancellationTokenSource _ctsDuration;

        public void Clear()
        {
            SetMessage(null, TimeSpan.Zero);
        }

        /// <summary>
        /// A zero duration, the default, sets and shows the sticky message; null with a positive
        /// duration just reshows the sticky one. Example: with sticky "Ready", SetMessage("Saved",
        /// 3s) shows "Saved" and then "Ready" three seconds later, unless another call comes first.
        /// </summary>
        public void SetMessage(string message, TimeSpan duration = default)
        {
            if (duration < TimeSpan.Zero)
            {
                throw new ArgumentOutOfRangeException(nameof(duration), @"Cannot show a message for a negative amount of time");
            }

            // The using block disposes the old source after it is cancelled, and a null source is
            // allowed.
            using (_ctsDuration)
            {
                _ctsDuration?.Cancel();
                _ctsDuration = null;
            }

            if (duration == TimeSpan.Zero)
            {
                _stickyMessage = message;
                TextBehavior.OnNext(message);
                return;
            }

            if (message == null)
            {
                TextBehavior.OnNext(_stickyMessage);
                return;
            }

            _ctsDuration = new CancellationTokenSource();
            BackgroundTask.RunNonBlocking(ShowMessageAsync(message, _stickyMessage, duration, _ctsDuration.Token), true);
        }

        /// <summary>
        /// The sticky text is passed in as it was at call time; any later SetMessage cancels this
        /// task before it reverts.
        /// </summary>
        private async Task ShowMessageAsync(string message, string stickyMessage, TimeSpan duration, CancellationToken cancellationToken)
        {
            try
            {
                TextBehavior.OnNext(message);
                await Task.Delay(duration, cancellationToken);
                TextBehavior.OnNext(stickyMessage);
            }
            catch (TaskCanceledException)
            {
                // Nothing to do
            }
        }
    }
}
