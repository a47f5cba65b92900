// Stand-in for Sentry.Maui (not served): the options the app's ConfigureSentry sets. Everything but
// AttachScreenshot belongs to the served Sentry package's options, which SentrySdk.Init takes as
// they are. There is no screen to capture here, so AttachScreenshot is only held.
using Sentry;

namespace Sentry.Maui;

public class SentryMauiOptions : SentryOptions
{
    public bool AttachScreenshot { get; set; }
}
