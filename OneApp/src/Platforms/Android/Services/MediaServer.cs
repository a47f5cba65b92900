/*
 * Reports that it is never listening, and ListenAsync completes at once without doing any work.
 */
using OneApp.Core.Interfaces.Services;

namespace OneApp.Platforms.Android.Services
{
    public class MediaServer : IMediaServer
    {
        public bool IsListening => false;

        public Task ListenAsync(CancellationToken cancellationToken)
        {
            return Task.FromResult(false);
        }
    }
}
