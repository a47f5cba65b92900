/*
 * Moves PUC files and per-source PUC settings between the shared product models and the Mozart PUC
 * API. Read calls convert the API arrays item by item into shared models, and an unsuccessful
 * response gives an empty list or Unknown. Write calls validate the input, convert it back and
 * report success as a bool. Install-record state can be polled through
 * GetInstallRecordIdStatusAsync or pushed by the notification handler subscribed in the
 * constructor, which updates InstallRecordIdState and raises PUCInstallRecordIdStateChanged. The
 * MapEnum overloads that read settings from the API fall back to Unknown. Those that write to the
 * API, and the install-state overload, throw on values they do not map.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.PUC;
using OneApp.Logging;
using OneApp.Mozart.Api.Source;
using OneApp.Mozart.Notifications;
using OneApp.Utilities.ErrorHandling;

namespace OneApp.Mozart.Managers.Setup;

internal class MozartPUCManager : IProductPUCManager
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(MozartPUCManager));
    private readonly MozartPUCApi _api;
    private IMozartNotificationHandler _notificationHandler;

    public MozartPUCManager(MozartPUCApi api, IMozartNotificationHandler notificationHandler)
    {
        _api = api;
        _notificationHandler = notificationHandler;

        // The subscription is made at construction, so pushed state updates can arrive before any
        // method is called. Until the first notification, InstallRecordIdState holds its default
        // value.
        _notificationHandler.OnPUCInstallRecordIdStateEvent += OnPUCInstallRecordIdStateChanged;
    }

    public event System.EventHandler<PUCInstallRecordIdState> PUCInstallRecordIdStateChanged;

    public PUCInstallRecordIdState InstallRecordIdState { get; private set; }

    public async Task<List<PUCFile>> GetFilesAsync()
    {
        // An unsuccessful response gives an empty list, so a failure looks the same as a device
        // with no files.
        MozartResponse<MozartPucFilesArray> response = await _api.GetAllPUCFilesAsync();
        return response.IsSuccessful
            ? ConvertPUCFilesArray(response.Result)
            : new List<PUCFile>();
    }

    public async Task<List<PUCSourceSetting>> GetPUCSourceSettingsAsync()
    {
        MozartResponse<MozartPucSourceSettingsArray> response = await _api.GetPUCSourceSettings();
        return response.IsSuccessful
            ? ConvertPUCSourceSettingsArray(response.Result)
            : new List<PUCSourceSetting>();
    }

    public async Task<bool> InstallRecordAsync(string recordId)
    {
        var response = await _api.InstallRecordAsync(recordId);
        return response.IsSuccessful;
    }

    public async Task<bool> SetPUCSettingsAsync(PUCSourceSetting sourceSetting)
    {
        // Validation rejects a null setting, a blank Id or PucFile, and an Output or StandbyOption
        // of Unknown. As a result, the throwing outbound MapEnum overloads below only receive
        // values they can map.
        if (IsPUCSettingValid(sourceSetting))
        {
            if (sourceSetting != null && sourceSetting.Id != null && sourceSetting.PUCSetting != null)
            {
                // ModulationEnabled is always sent as true, whatever the caller's PUCSetting
                // holds.
                var mozartPucSetting = new MozartPucSettings
                {
                    ModulationEnabled = true,
                    Output = MapEnum(sourceSetting.PUCSetting.Output),
                    PucFile = sourceSetting.PUCSetting.PucFile,
                    StandbyOption = MapEnum(sourceSetting.PUCSetting.StandbyOption)
                };

                var response = await _api.SetPUCSettingAsync(
                    sourceSetting.Id, mozartPucSetting);
                return response.IsSuccessful;
            }
        }

        return false;
    }

    public async Task<PUCInstallRecordIdState> GetInstallRecordIdStatusAsync()
    {
        MozartResponse<MozartInstallRecordIdState> response = await _api.GetInstallRecordIdStatusAsync();
        // A failed response maps to Unknown. A successful response whose value is outside the four
        // handled states throws from MapEnum instead.
        return response.IsSuccessful
            ? MapEnum(response.Result.Value)
            : PUCInstallRecordIdState.Unknown;
    }

    public async Task<bool> ResetPUCSettingAsync(string hdmiId)
    {
        var response = await _api.ResetPUCSettingAsync(hdmiId);
        return response.IsSuccessful;
    }

    private void OnPUCInstallRecordIdStateChanged(
        object? sender, OneApp.Core.Models.Notification.NotificationEventArgs<MozartInstallRecordIdState> e)
    {
        // The property is stored before the event is raised, so a handler that reads
        // InstallRecordIdState sees the new value.
        InstallRecordIdState = MapEnum(e.Notification.Value);
        PUCInstallRecordIdStateChanged?.Invoke(this, InstallRecordIdState);
    }

    private List<PUCFile> ConvertPUCFilesArray(MozartPucFilesArray mozartFiles)
    {
        // Each API item becomes one PUCFile that carries only the description and the file name.
        return mozartFiles.Items.Select(x => new PUCFile
        {
            FileDescription = x.FileDescription,
            FileName = x.FileName
        }).ToList();
    }

    private List<PUCSourceSetting> ConvertPUCSourceSettingsArray(MozartPucSourceSettingsArray mozartSettings)
    {
        // An item without PucSettings is tolerated: the null-conditional reads produce null,
        // MapEnum turns that null into Unknown, and PucFile stays null. ModulationEnabled is set
        // to true regardless.
        return mozartSettings.Items.Select(x => new PUCSourceSetting
        {
            DisplayName = x.DisplayName,
            Id = x.Id,
            PUCSetting = new PUCSetting
            {
                ModulationEnabled = true,
                Output = MapEnum(x.PucSettings?.Output),
                PucFile = x.PucSettings?.PucFile,
                StandbyOption = MapEnum(x.PucSettings?.StandbyOption)
            }
        }).ToList();
    }

    /// <summary>
    /// The checks run in order and stop at the first failure, logging exactly one error. For
    /// example, a setting with a valid Id but an empty PucFile logs the missing file and returns
    /// false without looking at Output.
    /// </summary>
    private bool IsPUCSettingValid(PUCSourceSetting sourceSetting)
    {
        if (string.IsNullOrWhiteSpace(sourceSetting?.Id))
        {
            _logger.Error("Missing id");
            return false;
        }

        if (string.IsNullOrWhiteSpace(sourceSetting?.PUCSetting?.PucFile))
        {
            _logger.Error("Missing puc file");
            return false;
        }

        if (sourceSetting?.PUCSetting?.Output == PUCSettingsOutput.Unknown)
        {
            _logger.Error("Unknown PUC File");
            return false;
        }

        if (sourceSetting?.PUCSetting?.StandbyOption == PUCStandbyOption.Unknown)
        {
            _logger.Error("No standby position");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Inbound output mapping: null, or any value other than Puc_a or Puc_b, becomes Unknown.
    /// </summary>
    private PUCSettingsOutput MapEnum(MozartPucSettingsOutput? output)
    {
        if (output != null)
        {
            switch (output)
            {
                case MozartPucSettingsOutput.Puc_a:
                    return PUCSettingsOutput.PUC_A;

                case MozartPucSettingsOutput.Puc_b:
                    return PUCSettingsOutput.PUC_B;
            }
        }

        return PUCSettingsOutput.Unknown;
    }

    /// <summary>
    /// Outbound output mapping throws for null or Unknown, so callers must validate first, as
    /// SetPUCSettingsAsync does.
    /// </summary>
    private MozartPucSettingsOutput MapEnum(PUCSettingsOutput? output)
    {
        if (output != null)
        {
            switch (output)
            {
                case PUCSettingsOutput.PUC_A:
                    return MozartPucSettingsOutput.Puc_a;

                case PUCSettingsOutput.PUC_B:
                    return MozartPucSettingsOutput.Puc_b;
            }
        }

        throw new System.Exception("No such puc setting output");
    }

    /// <summary>
    /// Inbound standby mapping: null, or any value other than the four listed, becomes Unknown.
    /// </summary>
    private PUCStandbyOption MapEnum(MozartPucSettingsStandbyOption? option)
    {
        if (option != null)
        {
            switch (option)
            {
                case MozartPucSettingsStandbyOption.AlwaysOn:
                    return PUCStandbyOption.AlwaysOn;

                case MozartPucSettingsStandbyOption.ManualControl:
                    return PUCStandbyOption.ManualControl;

                case MozartPucSettingsStandbyOption.OffAtSourceChange:
                    return PUCStandbyOption.OffAtSourceChange;

                case MozartPucSettingsStandbyOption.OffAtTvStandby:
                    return PUCStandbyOption.OffAtTVStandby;
            }
        }

        return PUCStandbyOption.Unknown;
    }

    /// <summary>
    /// Outbound standby mapping throws for null or Unknown and relies on the same prior validation.
    /// </summary>
    private MozartPucSettingsStandbyOption MapEnum(PUCStandbyOption? option)
    {
        if (option != null)
        {
            switch (option)
            {
                case PUCStandbyOption.AlwaysOn:
                    return MozartPucSettingsStandbyOption.AlwaysOn;

                case PUCStandbyOption.ManualControl:
                    return MozartPucSettingsStandbyOption.ManualControl;

                case PUCStandbyOption.OffAtSourceChange:
                    return MozartPucSettingsStandbyOption.OffAtSourceChange;

                case PUCStandbyOption.OffAtTVStandby:
                    return MozartPucSettingsStandbyOption.OffAtTvStandby;
            }
        }

        throw new System.Exception("No such puc standby option");
    }

    /// <summary>
    /// Any state value other than the four listed throws, both when polling and when a notification
    /// arrives.
    /// </summary>
    private PUCInstallRecordIdState MapEnum(MozartInstallRecordIdStateValue state)
    {
        switch (state)
        {
            case MozartInstallRecordIdStateValue.Idle:
                return PUCInstallRecordIdState.Idle;

            case MozartInstallRecordIdStateValue.DownloadFailed:
                return PUCInstallRecordIdState.DownloadFailed;

            case MozartInstallRecordIdStateValue.DownloadFinished:
                return PUCInstallRecordIdState.DownloadFinished;

            case MozartInstallRecordIdStateValue.Downloading:
                return PUCInstallRecordIdState.Downloading;
        }

        throw new System.Exception($"No such state {state}");
    }
}
