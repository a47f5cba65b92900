/*
 * Shows SpeakerLink diagnostics for one product, resolved from a jabber id passed at navigation,
 * and lets the user change the link's Wi-Fi channel and lock, reset counters and email a
 * diagnostics dump. OnViewInitializedAsync starts a background fetch that fills the band, mode,
 * codec, RSSI and channel rows and builds one counter row per device counter. The channel tuple,
 * the latest diagnostics model and the format are kept in fields. Later commands read them:
 * counter sheets, the channel picker and the email model. The lock switch handler is attached on
 * load and detached on unload.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Mail;
using OneApp.Core.Models.Product.Sound;
using OneApp.Core.Models.Product.SpeakerLink;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.Utilities.IO;
using OneApp.Utilities.Threading;
using System.Collections.ObjectModel;
using System.Text;
using System.Text.Json;

namespace OneApp.PageModels.Products.Settings;
internal class StereoPairingDiagnosticsPageModel : ContentArchetypeViewModel
{
    /// <summary>
    /// Navigation parameter key. It is read with the dictionary indexer, so callers must supply it.
    /// </summary>
    public const string JabberIdKey = "JabberIdKey";

    // Services
    private readonly IMailComposerService _mailComposerService;
    private readonly IFileSystem _fileSystem;
    private readonly IAppManagers _appManagers;
    private readonly ISheetManager _sheetManager;
    private readonly IAppServices _appServices;

    // Fields
    private IProduct? _product;
    private string? _productTitle;

    private InfoActionCellViewModel? _speakerLinkNetworkModeViewModel;
    /// <summary>
    /// Item1 is the current channel, or null when unknown. Item2 is the lock flag. It is set by the
    /// initial fetch and refreshed by SendEmail.
    /// </summary>
    private (int?, bool) _speakerlinkWifiChannelInfo = (null, false);
    /// <summary>
    /// SetCounters only appends to this list, so ResetCounters clears it before rebuilding.
    /// </summary>
    private ObservableCollection<CommandActionCellViewModel> _primaryCounters = [];
    /// <summary>
    /// Latest diagnostics snapshot. OpenSheet looks counters up in it, so after a reset the sheets
    /// show the re-read values.
    /// </summary>
    private SpeakerLinkDiagnosticsModel? _primaryData;
    private InfoActionCellViewModel? _linkRssiViewModel;
    private InfoActionCellViewModel? _wifiBandActionViewModel;
    private InfoActionCellViewModel? _speakerLinkFormatAction;
    private AudioQualityEnum? _selectedFormat;
    /// <summary>
    /// Copied from the channel tuple only when the diagnostics item is non-null. ShowChannelList
    /// uses it to pick the 2.4 GHz or 5 GHz list.
    /// </summary>
    private int? _slChannel;

    // Properties
    public Command ResetCountersCommand { get; }
    public Command SendEmailCommand { get; }
    public string? ProductTitle
    {
        get => _productTitle; private set => Set(ref _productTitle, value);
    }

    public InfoActionCellViewModel? WifiBandActionViewModel
    {
        get => _wifiBandActionViewModel;
        private set => Set(ref _wifiBandActionViewModel, value);
    }

    public InfoActionCellViewModel? SpeakerLinkNetworkModeViewModel
    {
        get => _speakerLinkNetworkModeViewModel;
        private set => Set(ref _speakerLinkNetworkModeViewModel, value);
    }

    public InfoActionCellViewModel? SpeakerLinkFormatAction
    {
        get => _speakerLinkFormatAction;
        private set => Set(ref _speakerLinkFormatAction, value);
    }

    public InfoActionCellViewModel? LinkRssiViewModel
    {
        get => _linkRssiViewModel;
        private set => Set(ref _linkRssiViewModel, value);
    }

    public SwitchActionCellViewModel SpeakerLinkWifiChannelLockedSwitchViewModel { get; } = new SwitchActionCellViewModel(Unfinished.SpeakerLink.Text("Lock Wi-Fi channel"));

    public CommandActionCellViewModel SpeakerLinkWifiChannelAction { get; }

    public ObservableCollection<CommandActionCellViewModel> PrimaryCounters
    {
        get => _primaryCounters;
        private set => Set(ref _primaryCounters, value);
    }

    // Constructor
    public StereoPairingDiagnosticsPageModel(IAppManagers appManagers, ISheetManager sheetManager, IAppServices appServices, IMailComposerService mailComposerService, IFileSystem fileSystem)
    {
        PageTitle = "Speakerlink diagnostics";
        _appManagers = appManagers;
        _sheetManager = sheetManager;
        _appServices = appServices;
        _mailComposerService = mailComposerService;
        _fileSystem = fileSystem;

        _wifiBandActionViewModel = new InfoActionCellViewModel(Unfinished.SpeakerLink.Text("Wi-Fi band"));

        _speakerLinkNetworkModeViewModel = new InfoActionCellViewModel(Unfinished.SpeakerLink.Text("Mode"));

        _linkRssiViewModel = new InfoActionCellViewModel(Unfinished.SpeakerLink.Text("Wi-Fi RSSI"));

        SpeakerLinkWifiChannelAction = new CommandActionCellViewModel(Unfinished.SpeakerLink.Text("Channel selection"), new Command(ShowChannelList));

        _speakerLinkFormatAction = new InfoActionCellViewModel(Unfinished.SpeakerLink.Text("Codec"));

        ResetCountersCommand = new Command(ResetCounters);
        SendEmailCommand = new Command(SendEmail);

        // The email icon in the navigation bar runs SendEmail.
        RightNavigationItems = [new NavigationItem(ImageType.EMAIL, SendEmailCommand)];

        _fileSystem = fileSystem;
    }

    // Overrides of base class methods and properties
    protected override async Task OnDerivedLoadAsync()
    {
        // Paired with the removal in OnDerivedUnloadAsync, so the lock handler only runs while the
        // page is loaded.
        SpeakerLinkWifiChannelLockedSwitchViewModel.ValueChanged += SpeakerLinkWifiChannelLocked_ValueChanged;

        await base.OnDerivedLoadAsync();
    }

    protected override async Task OnDerivedUnloadAsync()
    {
        SpeakerLinkWifiChannelLockedSwitchViewModel.ValueChanged -= SpeakerLinkWifiChannelLocked_ValueChanged;

        await base.OnDerivedUnloadAsync();
    }

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // The pattern match skips resolution when the value is null. An unresolved product leaves
        // every row empty.
        if (parameters[JabberIdKey] is string jabberId)
        {
            _product = _appManagers.ProductList.ResolveByJabberId(jabberId);

            if (_product is not null)
            {
                ProductTitle = _product.FriendlyName;
                // Not awaited, so base initialization goes on and the rows fill in when the device
                // answers.
                BackgroundTask.RunNonBlocking(GetSpeakerLinkDiagnosticsDataAsync(_product));
            }
        }
        await base.OnViewInitializedAsync(parameters);
    }

    // Data retrieval
    private async Task GetSpeakerLinkDiagnosticsDataAsync(IProduct product)
    {
        // Any failure is logged as a warning and leaves the rows as they were. If the diagnostics
        // item is null, no row is updated, even though the channel was fetched.
        try
        {
            _speakerlinkWifiChannelInfo = await product.SpeakerLink.GetWifiChannelAsync();
            _primaryData = await product.SpeakerLink.GetSpeakerLinkDiagnosticsAsync();
            SpeakerLinkDiagnosticsItem? primary = _primaryData.SpeakerLinkDiagnosticsData;

            if (primary is not null)
            {
                _slChannel = _speakerlinkWifiChannelInfo.Item1;

                // A channel of 6 gives "2.4Ghz" with the notification dot, and 36 gives "5Ghz"
                // without it. A null channel compares false, so it also shows "5Ghz" without the
                // dot.
                WifiBandActionViewModel.InfoValue = _slChannel < 15 ? "2.4Ghz" : "5Ghz";
                WifiBandActionViewModel.IsNotificationDotVisible = _slChannel < 15;

                SpeakerLinkNetworkModeViewModel.InfoValue = primary.SpeakerLinkNetworkMode.ToString();

                SpeakerLinkWifiChannelLockedSwitchViewModel.Value = _speakerlinkWifiChannelInfo.Item2;
                // UpdateSpeakerLinkWifiChannelLockAsync later parses this text back to get the
                // channel it sends with a lock change.
                SpeakerLinkWifiChannelAction.InfoValue = _speakerlinkWifiChannelInfo.Item1?.ToString();

                _selectedFormat = await product.SpeakerLink.GetFormatAsync();
                SpeakerLinkFormatAction.InfoValue = _selectedFormat?.ToString();

                LinkRssiViewModel.InfoValue = primary.SpeakerLinkWirelessstatus?.NetworkInfo?.Rssi;

                // Appends rows without clearing. This path runs once per view initialization.
                SetCounters(primary.Counters);
            }
        }
        catch (Exception e)
        {
            _logger.Warn($"Unable to get speakerlink diagnostics data {e}");
        }
    }

    /// <summary>
    /// Adds one row per counter, with its value and warning flag. A null list is logged and adds
    /// nothing.
    /// </summary>
    private void SetCounters(List<SpeakerLinkDiagnosticCounter>? counters)
    {
        if (counters is null)
        {
            _logger.Warn("counters is null");
            return;
        }

        foreach (var counter in counters)
        {
            // A null label becomes an empty title. The row's command calls OpenSheet with a
            // string, and OpenSheet matches it against counter labels.
            PrimaryCounters.Add(new CommandActionCellViewModel(counter.Label ?? "", new Command<string>(OpenSheet), ImageType.CHEVRON, null, counter.CounterValue?.ToString(), counter.Label, counter.HasWarning));
        }
    }

    // Command handling
    private void OpenSheet(string label)
    {
        // Looks the counter up by label in the stored snapshot. Duplicate labels resolve to the
        // first match, and no match shows nothing.
        if (_primaryData is not null)
        {
            SpeakerLinkDiagnosticsItem? data = _primaryData.SpeakerLinkDiagnosticsData;

            if (data is not null)
            {
                var counter = data.Counters.FirstOrDefault(x => x.Label == label);

                if (counter is not null)
                {
                    BasicSelectionSheetModel sheetModel = new()
                    {
                        Title = counter.Label,
                        BodyText = $"Value: {counter.CounterValue}\nAge: {counter.Age}\nCount: {counter.Count}\nHealth: {counter.HealthStatus}"
                    };
                    // Not awaited, so this method returns as soon as the sheet is requested.
                    _sheetManager.DisplayBasicSelectionSheetAsync(sheetModel);
                }
            }
        }
    }

    private void SpeakerLinkWifiChannelLocked_ValueChanged(object? sender, bool e)
    {
        // Reads the switch's current Value instead of the event argument, then sends it in the
        // background.
        BackgroundTask.RunNonBlocking(UpdateSpeakerLinkWifiChannelLockAsync(SpeakerLinkWifiChannelLockedSwitchViewModel.Value));
    }

    /// <summary>
    /// async void, so exceptions are caught and logged here because no caller would catch them. A
    /// disconnected product is logged and the reset is skipped.
    /// </summary>
    private async void ResetCounters()
    {
        try
        {
            if (_product != null)
            {
                if (_product.IsConnected == false)
                {
                    _logger.Debug(() => { return $"product not connected"; });
                    return;
                }
                await _product.SpeakerLink.ResetCountersAsync();
                await Task.Delay(1000);
                _primaryData = await _product.SpeakerLink.GetSpeakerLinkDiagnosticsAsync();

                if (_primaryData != null)
                {
                    if (_primaryData.SpeakerLinkDiagnosticsData is null)
                    {
                        _logger.Debug(() => { return $"SpeakerLinkDiagnosticsData ís null"; });
                        return;
                    }

                    // Cleared only after a successful re-read, so a failed fetch keeps the old
                    // rows. Without the clear, SetCounters would duplicate every row.
                    PrimaryCounters.Clear();
                    LinkRssiViewModel.InfoValue = _primaryData.SpeakerLinkDiagnosticsData?.SpeakerLinkWirelessstatus?.NetworkInfo?.Rssi;
                    SetCounters(_primaryData?.SpeakerLinkDiagnosticsData?.Counters);
                }
            }
        }
        catch (Exception e)
        {
            _logger.Warn($"Unable to reset speakerlink counters {e}");
        }
    }

    /// <summary>
    /// The channel string comes from the picker's list of numeric strings, so int.Parse gets a
    /// number. The current lock state is sent with it, and the displayed channel changes only when
    /// the device reports success.
    /// </summary>
    private async Task UpdateSpeakerLinkWifiChannelAsync(string channel)
    {
        if (_product != null && channel != null)
        {
            var res = await _product.SpeakerLink.SetWifiChannelAsync(int.Parse(channel), SpeakerLinkWifiChannelLockedSwitchViewModel.Value);
            if (res)
            {
                SpeakerLinkWifiChannelAction.InfoValue = channel;
            }
        }
    }

    private async Task UpdateSpeakerLinkWifiChannelLockAsync(bool locked)
    {
        // The channel is taken from the displayed text. If no channel has been shown yet, TryParse
        // fails and the lock change is not sent.
        if (_product != null && int.TryParse(SpeakerLinkWifiChannelAction.InfoValue, out int channel))
        {
            await _product.SpeakerLink.SetWifiChannelAsync(channel, locked);
        }
    }

    private async void ShowChannelList()
    {
        // Channels below 14 get "1" to "13", which is 13 entries. Anything else, including a null
        // channel, gets the fixed 24-entry 5 GHz list. For example, 6 gives the 13 entries and 36
        // gives the 24.
        var channelsList = _slChannel < 14 ? Enumerable.Range(1, 13).Select(s => s.ToString()).ToList() : [
            "36",
            "40",
            "44",
            "48",
            "52",
            "56",
            "60",
            "64",
            "100",
            "104",
            "108",
            "112",
            "116",
            "120",
            "124",
            "128",
            "132",
            "136",
            "140",
            "149",
            "153",
            "157",
            "161",
            "165",
        ];

        // Preselects the current channel. A null or empty result leaves the channel untouched.
        var channel = await _sheetManager.DisplaySelectListAsync("Channel selection", channelsList, _speakerlinkWifiChannelInfo.Item1?.ToString());

        if (!string.IsNullOrEmpty(channel))
        {
            await UpdateSpeakerLinkWifiChannelAsync(channel);
        }
    }

    private async void SendEmail()
    {
        try
        {
            if (_product is null) return;

            // Refreshes the channel tuple so the dump reports the device's current channel and
            // lock state.
            _speakerlinkWifiChannelInfo = await _product.SpeakerLink.GetWifiChannelAsync();

            string primaryDataString = await _product.SpeakerLink.GetRawSpeakerLinkDiagnosticsAsync();
            // Only the first secondary is used. With no secondaries the method returns before
            // anything is written or sent.
            var secondaries = await _product.SpeakerLink.GetSpeakerLinkSecondariesAsync();
            var secondary = secondaries?.FirstOrDefault();

            String secondaryDataString = string.Empty;
            if (secondary is null) return;

            // Secondary diagnostics come only from a product in the list whose serial matches.
            // Otherwise the dump carries an empty string for them.
            var matchedProduct = _appManagers.ProductList.Products.Where(x => x.ProductInfo.Serial == secondary.SerialNumber).FirstOrDefault();

            if (matchedProduct is not null)
            {
                secondaryDataString = await matchedProduct.SpeakerLink.GetRawSpeakerLinkDiagnosticsAsync();
            }

            var model = new StereoPairDiagnosticsEmailModel()
            {
                PrimarySpeakerDiagnostics = primaryDataString,
                SecondarySpeakerDiagnostics = secondaryDataString,
                SpeakerLinkWifiChannel = _speakerlinkWifiChannelInfo.Item1?.ToString(),
                SpeakerLinkChannelLocked = _speakerlinkWifiChannelInfo.Item2,
                SpeakerLinkAudioFormat = _selectedFormat?.ToString()
            };

            string jsonData = JsonSerializer.Serialize(model);

            const string fileName = "Speakerlinkdiagnostics.json";

            // Fixed name in the cache directory, so each dump replaces the previous file.
            string file = Path.Combine(_appServices.AppEssentials.GetDirectoryCache(), fileName);

            File.WriteAllText(file, jsonData);

            List<Attachment> attachments = new();
            // The file is read back and encoded as UTF-8 bytes for the attachment.
            var content = await _fileSystem.ReadTextFromFileAsync(file);
            attachments.Add(new Attachment(Encoding.UTF8.GetBytes(content), fileName, file));
            _mailComposerService.SendAttachments(attachments, "Speakerlink diagnostics dump");
        }
        catch (Exception e)
        {
            // Failures are logged at debug level and no email is composed.
            _logger.Debug(() => $"Unable to send email {e}");
        }
    }

    // Fields
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(StereoPairingDiagnosticsPageModel));
}
