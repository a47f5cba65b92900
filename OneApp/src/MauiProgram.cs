/*
 * Sets up the MAUI app builder with fonts, control handlers, Android effects and, when the DSN
 * variable is set, Sentry error reporting. It also registers an initializer that MAUI runs once
 * the service provider is built. The initializer first hands the provider to ServiceHelper,
 * because the TelveRoer setup, the BLE monitor lookup and the Sentry before-send filter all
 * resolve their services through it. The filter keeps only unhandled or fatal events from
 * non-debug builds. It then rewrites their contexts from the device info provider and may attach
 * log files, depending on two feature flags.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Hosting;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Hosting;
using Microsoft.Maui.ApplicationModel;

using OneApp.Application.Interfaces.Services;
using OneApp.Application.Services;
using OneApp.Controls.AppControls;
using OneApp.Controls.Effects;
using OneApp.Controls.Handlers;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Providers;
using OneApp.Core.Managers;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.FeatureFlags;
using OneApp.Logging;
using OneApp.Platforms.Android.Effects;
using OneApp.Platforms.Android.Handlers;
using OneApp.Views.Ixsavex;
using OneApp.Views.Custom;

using Sentry;
using Sentry.Maui;

using OneApp.Services.Bluetooth;
using OneApp.Sources.Radio.Interfaces;

namespace OneApp;

public static class MauiProgram
{
    /// <summary>
    /// The Sentry DSN comes from this setting; without one, error reporting stays off.
    /// </summary>
    public const string SentryDsnSetting = "ONEAPP_SENTRY_DSN";

    /// <summary>
    /// Fonts, handlers, effects and error reporting of the app, and the start-up step that runs
    /// once the services are built.
    /// </summary>
    internal static MauiAppBuilder UseAppStart(this MauiAppBuilder builder)
    {
        builder.ConfigureFonts(ConfigureFonts)
               .ConfigureMauiHandlers(ConfigureHandlers)
               .ConfigureEffects(ConfigureEffects);
        // A blank or whitespace-only value counts as absent, so Sentry is not added at all;
        // ConfigureSentry reads the same variable again for the DSN.
        if (!string.IsNullOrWhiteSpace(Environment.GetEnvironmentVariable(SentryDsnSetting)))
        {
            builder.UseSentry(ConfigureSentry);
        }
        // MAUI runs registered IMauiInitializeService instances after the service provider is
        // built, which is why service lookups wait until then instead of running in UseAppStart.
        builder.Services.AddSingleton<IMauiInitializeService, StartInitializer>();
        return builder;
    }

    /// <summary>
    /// Hands the built services to ServiceHelper before App is created, then starts TelveRoer and
    /// the BLE monitor, which resolve their services through it.
    /// </summary>
    private sealed class StartInitializer : IMauiInitializeService
    {
        public void Initialize(IServiceProvider services)
        {
            // This must come first: the two calls after it, and the Sentry filter, resolve
            // services through ServiceHelper.
            ServiceHelper.Initialize(services);
            InitializeTelveRoer(LoggerFactory.CreateLogger(nameof(MauiProgram)));
            InitializeBleMonitor();
        }
    }





    private static void InitializeTelveRoer(ILogger logger)

    {

        // Any platform other than Android is reported as iOS.
        var platformType = DeviceInfo.Platform == DevicePlatform.Android ? OneApp.Core.Models.DeviceInfo.PlatformType.Android : OneApp.Core.Models.DeviceInfo.PlatformType.iOS;

        // The second delegate receives an exception and logs it with this logger, so a failed
        // lookup or InitResources is recorded rather than rethrown here.
        OneApp.Utilities.Threading.Safe.Call(

                                             () =>

                                             {

                                                 var tidalApi = ServiceHelper.GetService<OneApp.Sources.Tidal.Api.ITidalApi>();

                                                 var notificationService = ServiceHelper.GetService<IAppServices>().Notification;

                                                 var newMusicManager = ServiceHelper.GetService<OneApp.Sources.Shared.Interfaces.Managers.INewMusicManager>();

                                                 var radioApi = ServiceHelper.GetService<IRadioService>();

                                                 var deviceInfoProvider = ServiceHelper.GetService<OneApp.Core.Models.DeviceInfo.CoreDeviceInformation>();

                                                 OneApp.SharedPlatforms.Services.RalvinexMediaManager.TelveRoer.InitResources(tidalApi, notificationService, platformType, newMusicManager, radioApi, deviceInfoProvider);

                                             },

                                             exception => { logger?.Error(exception, "Failed to initialize TelveRoer"); });

    }





    private static void InitializeBleMonitor()
    {
        Unfinished.MAUITransition.TODO("There is probably a better way to do this");
        var bluetoothManager = ServiceHelper.GetService<IBluetoothConnectionMonitor>();
    }



    private static void ConfigureSentry(SentryMauiOptions options)
    {
        options.Dsn = Environment.GetEnvironmentVariable(SentryDsnSetting);
        options.Environment = StaticBuildTypeManager.CurrentBuildType.ToString();
        options.Debug = StaticBuildTypeManager.IsInternalOrDebug;
        // A rate of 1 samples every transaction.
        options.TracesSampleRate = 1d;
        options.AttachScreenshot = true;
        options.AttachStacktrace = true;
        options.DiagnosticLevel = SentryLevel.Error;
        options.Release = $"{AppInfo.PackageName}@{AppInfo.Version}.{AppInfo.BuildString}";
        options.SetBeforeSend((sentryEvent, hint) =>
        {
            // Only the first exception's mechanism is checked; an event with no exception or no
            // mechanism yields null here.
            var handled = sentryEvent.SentryExceptions?.FirstOrDefault()?.Mechanism?.Handled;

            // The event is dropped unless Handled is explicitly false or the level is Fatal, so a
            // null Handled on a non-fatal event is dropped too.
            if (handled != false && sentryEvent.Level != SentryLevel.Fatal)
            {
                return null;
            }

            var deviceInfoProvider = ServiceHelper.GetService<IDeviceInfoProvider>();
            // Even unhandled events are discarded for debug builds and for the build version
            // number "999999999".
            if (StaticBuildTypeManager.CurrentBuildType == BuildTypes.Debug || deviceInfoProvider.BuildVersionNumber == "999999999")
            {
                return null;
            }

            sentryEvent.SetTag("cloud.environment", deviceInfoProvider.Environment.ToString());
            // A new SentryContexts is assigned, so any app, OS or device context already on the
            // event is replaced by the provider's values.
            sentryEvent.Contexts = new SentryContexts
            {
                App = { Version = deviceInfoProvider.Version.ToString(), Name = deviceInfoProvider.OS },
                OperatingSystem = { Version = deviceInfoProvider.OSVersion, Name = deviceInfoProvider.OS },
                Device = { Name = deviceInfoProvider.Manufacturer, Model = deviceInfoProvider.Model }
            };

            var featureFlagManager = ServiceHelper.GetService<IFeatureFlagManager>();
            // Both flags are evaluated without a product context, so they reflect app-wide
            // settings only.
            var attachFullLog = featureFlagManager.SentryAttachFullLogEnabled(EvaluationContext.WithoutProductContext);
            var attachSimpleLog = featureFlagManager.SentryAttachSimpleLogEnabled(EvaluationContext.WithoutProductContext);

            if (attachSimpleLog || attachFullLog)
            {
                // The full-log flag is passed through and decides which set of log files is
                // returned.
                var logFiles = LoggerFactory.GetLogFilePaths(attachFullLog);
                if (attachSimpleLog)
                {
                    // When the simple flag is set, only the most recently modified file is kept,
                    // even if the full flag is also on; with both true, the full set is fetched
                    // and then trimmed to one.
                    logFiles = logFiles.OrderByDescending(logFile => logFile.LastModified).Take(1);
                }

                foreach (var logFile in logFiles)
                {
                    // Attachments go on the hint, so they are sent with this event only.
                    hint.AddAttachment(logFile.Path, AttachmentType.Default, null);
                }
            }

            return sentryEvent;
        });
    }



    private static void ConfigureFonts(IFontCollection fonts)
    {
        // The second argument is the alias that FontFamily values refer to.
        fonts.AddFont("RalvinexIcons.ttf", "RalvinexIcons");
        fonts.AddFont("RalvinexSupremeAppTT-Bold.ttf", "RalvinexSupreme-Bold");
        fonts.AddFont("RalvinexSupremeAppTT-Regular.ttf", "RalvinexSupreme-Regular");
    }



    private static void ConfigureHandlers(IMauiHandlersCollection handlers)
    {
        // Each mapping replaces MAUI's default handler for that control type across the app.
        handlers.AddHandler<Entry, CustomNonFramedEntryHandler>()
                .AddHandler<Editor, CustomNonFramedEditorHandler>()
                .AddHandler<TimePicker, CustomTimePickerHandler>()
                .AddHandler<CustomDatePicker, CustomDatePickerHandler>()
                .AddHandler<AppNotificationView, AppNotificationViewHandler>()
                .AddHandler<IxsaVexControl, IxsavexViewHandler>()
                .AddHandler<BlurryBackgroundView, BlurryBackgroundViewHandler>()
                .AddHandler<H2Label, H2LabelHandler>()
                .AddHandler<DisabledCollectionView, DisabledCollectionViewHandler>();

        // These handlers come from the Android platform namespace.
        handlers.AddHandler<GestureAwareScrollView, AndroidGestureAwareScrollViewHandler>()
                .AddHandler<Switch, CustomSwitchHandler>()
                .AddHandler<CustomColorImage, AndroidCustomImageHandler>()
                .AddHandler<RadioButton, CustomRadioButtonHandler>();

        // AppendToMapping runs after the existing layout mapping for every layout handler, so
        // every Layout ends up ignoring safe-area insets.
        LayoutHandler.Mapper.AppendToMapping("Custom", (handler, view) =>
        {
            if (view is Layout layout)
            {
                layout.IgnoreSafeArea = true;
            }
        });
    }



    private static void ConfigureEffects(IEffectsBuilder effects)
    {
        // Each cross-platform effect is paired with the Android implementation that MAUI creates
        // when that effect is attached to a view.
        effects.Add<TouchBOEffect, AndroidBOTouchEffect>()
               .Add<TouchUpDownEffect, AndroidTouchUpDownEffect>()
               .Add<ViewScreenBoundsEffect, AndroidViewScreenBoundsEffect>();
    }

}
