// Stand-in for Sentry.Maui (not served): UseSentry registers a start-up step with the app builder;
// when the app is built, the step fills a SentryMauiOptions through the app's configure callback
// and starts the served Sentry SDK with it (SentrySdk.Init), keeping it running while the app lives.
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Hosting;
using Sentry;
using Sentry.Maui;

namespace Microsoft.Maui.Hosting;

public static class SentryMauiAppBuilderExtensions
{
    public static MauiAppBuilder UseSentry(this MauiAppBuilder builder, Action<SentryMauiOptions> configureOptions)
    {
        builder.Services.AddSingleton<IMauiInitializeService>(new SentryInitializer(configureOptions));
        return builder;
    }

    private sealed class SentryInitializer : IMauiInitializeService, IDisposable
    {
        private readonly Action<SentryMauiOptions> _configureOptions;
        private IDisposable? _sdk;

        public SentryInitializer(Action<SentryMauiOptions> configureOptions) => _configureOptions = configureOptions;

        public void Initialize(IServiceProvider services)
        {
            var options = new SentryMauiOptions();
            _configureOptions(options);
            _sdk = SentrySdk.Init(options);
        }

        public void Dispose() => _sdk?.Dispose();
    }
}
