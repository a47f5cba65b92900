/*
 * Backs the page that creates or edits an alarm or a timer on one product. On initialization it
 * reads the product and any existing alarm or timer from AlarmParameterCache, and it reads the
 * alarm type from the navigation parameters. SetAddOrEditValues then fills in the time, repeat
 * days, media label, standby choice and volume. Media is picked from a sheet that lists cached
 * favourite radio stations and, on Mozart-capable products, Tidal or Deezer playlists.
 * SaveCommand, gated by CanSave, sends the save to the timer, standby-alarm or media-alarm path;
 * each path calls the product's alarm interface, publishes an analytics message and then navigates
 * back. The trash button prompts before deleting the alarm or cancelling the timer.
 */
#region

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reactive;
using System.Text.Json;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.SelectableCells;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Controls.ViewModels.Sliders;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Media;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.AlarmsAndTimers;
using OneApp.Core.Models.Product.Media;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.Managers.Data.Cache;
using OneApp.Mozart.Models.Messaging;
using OneApp.Sources.Deezer.Api;
using OneApp.Sources.Deezer.Entities;
using OneApp.Sources.Radio.Clients;
using OneApp.Sources.Radio.Extensions;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Tidal.Access;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Entities;
using OneApp.Sources.Tidal.Models;
using OneApp.Strings;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Time;
using OneApp.ViewModels.ProductControl.Alarms;

#endregion

namespace OneApp.PageModels.ProductControl.Alarms
{
    public class ProductAddOrEditAlarmPageModel : FixedArchetypeModel
    {
        /// <summary>
        /// Key of the navigation parameter holding the JSON-serialized AlarmTypeEnum.
        /// OnViewInitializedAsync reads it with the dictionary indexer, so the parameter must be
        /// present.
        /// </summary>
        public const string AlarmTypeKey = "AlarmTypeKey";

        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductAddOrEditAlarmPageModel));

        /// <summary>
        /// Dependencies are resolved on first use, either through the private properties further
        /// down or directly through .Value.
        /// </summary>
        private readonly Lazy<IProductList> _productManager;
        private readonly Lazy<INavigationService> _navigationService;
        private readonly Lazy<INotificationManager> _notificationManager;
        private readonly Lazy<IDialogService> _dialogService;
        private readonly Lazy<INetRadioClient> _netRadioClient;
        private readonly Lazy<ITinyMessengerHub> _tinyMessengerHub;
        private readonly Lazy<IDeezerApi> _deezerApi;
        private readonly Lazy<ISheetManager> _sheetManager;
        private readonly Lazy<ILanguageProvider> _languageProvider;
        private readonly Lazy<ITidalApi> _tidalApi;
        private readonly Lazy<INewMusicManager> _newMusicManager;
        private readonly Lazy<ITidalIdentity> _tidalIdentity;

        /// <summary>
        /// Defaults the picker to one minute after the page is constructed. SetAddOrEditValues
        /// overwrites it when an alarm or timer is being edited.
        /// </summary>
        private DateTime _selectedTime = DateTime.Now.AddMinutes(1);
        /// <summary>
        /// An empty list means no repeat days were chosen. GetSelectedDays then substitutes today's
        /// weekday, and autoRepeat is saved as false.
        /// </summary>
        private List<DayOfWeek> _repeatDays = [];
        private IProduct? _product;
        private AlarmItem? _alarm;
        private TimerItem? _timer;
        /// <summary>
        /// Comes from the navigation parameter, not from the edited item. It selects the title,
        /// IsTimer, the analytics messages and the wording of the delete prompt.
        /// </summary>
        private AlarmTypeEnum _alarmType;
        /// <summary>
        /// Stays null until media is picked from the sheet. The edit paths then keep the existing
        /// action, and the create paths refuse to save.
        /// </summary>
        private AlarmInfo? _selectedMedia;
        private bool _isTimer;
        private CommandActionCellViewModel _mediaCellViewModel;
        private RadioActionCellViewModel _standbyCellViewModel;
        private RadioActionCellViewModel _standbyAllCellViewModel;
        private RadioGroupViewModel _standbyRadioCells;
        private FloatingSliderViewModel _volumeSliderViewModel;
        private bool _showVolumeSlider;
        private PickerMode _pickerMode = PickerMode.DayTime;
        private DayOfWeek _firstDayOfWeek = DayOfWeek.Monday;

        public ProductAddOrEditAlarmPageModel(
            Lazy<IProductList> productManager,
            Lazy<INavigationService> navigationService,
            Lazy<INotificationManager> notificationManager,
            Lazy<IDialogService> dialogService,
            Lazy<INetRadioClient> netRadioClient,
            Lazy<ITinyMessengerHub> tinyMessengerHub,
            Lazy<IDeezerApi> deezerApi,
            Lazy<ISheetManager> sheetManager,
            Lazy<ILanguageProvider> languageProvider,
            Lazy<ITidalApi> tidalApi,
            Lazy<INewMusicManager> newMusicManager,
            Lazy<ITidalIdentity> tidalIdentity
        )
        {
            _productManager = productManager;
            _navigationService = navigationService;
            _notificationManager = notificationManager;
            _dialogService = dialogService;
            _netRadioClient = netRadioClient;
            _tinyMessengerHub = tinyMessengerHub;
            _deezerApi = deezerApi;
            _sheetManager = sheetManager;
            _languageProvider = languageProvider;
            _tidalApi = tidalApi;
            _newMusicManager = newMusicManager;
            _tidalIdentity = tidalIdentity;
            // Tapping this cell opens the media sheet. Its InfoValue holds the chosen media's
            // name, and CanSave treats a non-empty InfoValue as a media selection.
            _mediaCellViewModel = new CommandActionCellViewModel(
                FeatureResources.Play,
                new RelayCommand(NavigateToSelectMedia),
                ImageType.CircleChevronRight,
                null,
                null,
                null,
                false,
                null,
                null,
                null,
                true
            );

            // The title is left empty here and completed in OnViewInitializedAsync, once the
            // product's friendly name is known.
            _standbyCellViewModel = new RadioActionCellViewModel("standby", string.Empty, false, null);
            _standbyAllCellViewModel = new RadioActionCellViewModel("standbyAll", FeatureResources.ProductAlarmTypeAllStandby, false, null);
            // Volume range is 0 to 100, starting at 0. It is prefilled from the edited alarm or
            // timer, or from the product's current volume for a new item.
            _volumeSliderViewModel = new FloatingSliderViewModel(string.Empty, 0, 100, 0);
            // CanSave is re-evaluated only when RaiseCanExecuteChanged is called. That happens
            // after initialization, media selection, standby toggles and repeat-day changes.
            SaveCommand = new GuardedRelayCommand(SaveAndGoBack, CanSave);
            // Repeat-day toggles must re-check CanSave because non-Mozart products cannot save
            // without at least one day.
            ActiveDaysChangedCommand = new RelayCommand(SaveCommand.RaiseCanExecuteChanged);
            FooterViewModel.UsePrimaryButton(FeatureResources.GeneralSave, SaveCommand);
        }

        public GuardedRelayCommand SaveCommand { get; }

        public RelayCommand ActiveDaysChangedCommand { get; }

        public CommandActionCellViewModel MediaCellViewModel => _mediaCellViewModel;

        public RadioGroupViewModel StandbyRadioCells => _standbyRadioCells;

        public RadioActionCellViewModel StandbyCellViewModel => _standbyCellViewModel;

        public RadioActionCellViewModel StandbyAllCellViewModel => _standbyAllCellViewModel;

        public string VolumeLabel => FeatureResources.GeneralVolume;

        public string RepeatDaysLabel => FeatureResources.ProductAlarmsAndTimersRepeatDays;

        public FloatingSliderViewModel VolumeSliderViewModel => _volumeSliderViewModel;

        public DateTime SelectedTime
        {
            get => _selectedTime;
            set => Set(ref _selectedTime, value);
        }

        public List<DayOfWeek> RepeatDays
        {
            get => _repeatDays;
            set => Set(ref _repeatDays, value);
        }

        public bool IsTimer
        {
            get => _isTimer;
            // Setting IsTimer also switches the picker: CountUp for timers, DayTime for alarms.
            set
            {
                Set(ref _isTimer, value);
                PickerMode = value
                    ? PickerMode.CountUp
                    : PickerMode.DayTime;
            }
        }

        public PickerMode PickerMode
        {
            get => _pickerMode;
            set => Set(ref _pickerMode, value);
        }

        public bool ShowVolumeSlider
        {
            get => _showVolumeSlider;
            // The flag is mirrored into the slider's own IsVisible, so the slider's visibility
            // follows this property.
            set
            {
                Set(ref _showVolumeSlider, value);
                _volumeSliderViewModel.IsVisible = value;
            }
        }

        public DayOfWeek FirstDayOfWeek
        {
            get => _firstDayOfWeek;
            set => Set(ref _firstDayOfWeek, value);
        }

        /// <summary>
        /// These unwrap the lazy dependencies. The first access creates the service instance.
        /// </summary>
        private IProductList ProductManager => _productManager.Value;

        private INavigationService NavigationService => _navigationService.Value;

        private INotificationManager NotificationManager => _notificationManager.Value;

        private IDialogService DialogService => _dialogService.Value;

        private INetRadioClient NetRadioClient => _netRadioClient.Value;

        private ITinyMessengerHub TinyMessengerHub => _tinyMessengerHub.Value;

        private IDeezerApi DeezerApi => _deezerApi.Value;

        private ISheetManager SheetManager => _sheetManager.Value;

        private ILanguageProvider LanguageProvider => _languageProvider.Value;

        /// <summary>
        /// The order matters here. The product must be resolved before its name goes into the
        /// standby title, and _alarm and _timer must be read before SetAddOrEditValues uses them.
        /// Finally, CanExecuteChanged is raised after the fields are prefilled so that the Save
        /// button reflects the edited item.
        /// </summary>
        protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            FirstDayOfWeek = LanguageProvider.GetFirstDayOfTheWeek();
            var productInfo = AlarmParameterCache.Product;
            // The product is looked up by the JabberId of the cached product info, and the result
            // is dereferenced straight away for FriendlyName.
            _product = ProductManager.ResolveByJabberId(productInfo.JabberId);
            _standbyCellViewModel.Title = FeatureResources.ProductAlarmTypeStandby + " " + _product.FriendlyName;

            _alarmType = JsonSerializer.Deserialize<AlarmTypeEnum>(parameters[AlarmTypeKey]);
            IsTimer = _alarmType == AlarmTypeEnum.Timer;

            // Both cached values are taken as they are. When both are set, SetAddOrEditValues
            // gives the alarm precedence.
            _alarm = AlarmParameterCache.AlarmMozart;
            _timer = AlarmParameterCache.TimerMozart;
            SetAddOrEditValues();

            // The two standby cells are grouped together, which makes them behave as a radio
            // group.
            _standbyRadioCells = new RadioGroupViewModel(string.Empty)
            {
                _standbyCellViewModel,
                _standbyAllCellViewModel
            };

            SaveCommand.RaiseCanExecuteChanged();

            return Task.CompletedTask;
        }

        protected override Task OnDerivedLoadAsync()
        {
            // Handlers are attached on load and detached on unload, so standby toggles are handled
            // only while the page is loaded.
            _standbyCellViewModel.ValueChanged += OnStandbyCellValueChanged;
            _standbyAllCellViewModel.ValueChanged += OnStandbyCellValueChanged;

            // The volume slider is shown only on Mozart products and only when neither standby
            // option is selected; standby actions play no media.
            ShowVolumeSlider = _product.ProductType.Capabilities.TypeCapabilities.SupportsMozart && !_standbyCellViewModel.Value && !_standbyAllCellViewModel.Value;

            return base.OnDerivedLoadAsync();
        }

        protected override Task OnDerivedUnloadAsync()
        {
            _standbyCellViewModel.ValueChanged -= OnStandbyCellValueChanged;
            _standbyAllCellViewModel.ValueChanged -= OnStandbyCellValueChanged;

            return base.OnDerivedUnloadAsync();
        }

        /// <summary>
        /// The title defaults to create timer or create alarm. Edit values are taken from the alarm
        /// if there is one, otherwise from the timer; with neither, defaults for a new item are
        /// used. If _product is null, only the title is set.
        /// </summary>
        private void SetAddOrEditValues()
        {
            PageTitle = _alarmType == AlarmTypeEnum.Timer
                ? FeatureResources.ProductAlarmsAndTimersCreateTimer
                : FeatureResources.ProductAlarmsAndTimersCreateAlarm;
            if (_product != null)
            {
                if (_alarm is not null)
                {
                    PageTitle = FeatureResources.ProductAlarmsAndTimersEditAlarm;
                    // Only edit mode gets the trash button, because deleting needs an existing
                    // alarm or timer id.
                    RightNavigationItems =
                    [
                        new(FontImageEnum.TrashCanList, new RelayCommand(DeleteAlarmAsync))
                    ];

                    // The alarm's seconds since midnight are turned into hours and minutes, then
                    // added to today's date. For example, 27000 seconds becomes 07:30 today.
                    SelectedTime = DateTime.Today.Add(DateTimeConverter.HoursAndMinutesSinceMidnightAsTimeSpan(_alarm.AlarmSchedule.TimeOfTheDayInSeconds));

                    // Repeat days are restored only for auto-repeating alarms. A one-off alarm
                    // leaves the list empty, even though its schedule stores a day.
                    if (_alarm.AutoRepeat)
                    {
                        RepeatDays = _alarm.AlarmSchedule.Days;
                    }

                    // Standby alarms have no media, so their label is not shown in the media cell.
                    if (_alarm.AlarmAction.AlarmType is not (AlarmTypeEnum.Standby or AlarmTypeEnum.AllStandby))
                    {
                        _mediaCellViewModel.InfoValue = _alarm.AlarmLabel ?? string.Empty;
                    }

                    _standbyCellViewModel.Value = _alarm.AlarmAction.AlarmType == AlarmTypeEnum.Standby;
                    _standbyAllCellViewModel.Value = _alarm.AlarmAction.AlarmType == AlarmTypeEnum.AllStandby;
                    _volumeSliderViewModel.Value = _alarm.AlarmAction.AlarmVolume;
                }
                else if (_timer is not null)
                {
                    PageTitle = FeatureResources.ProductAlarmsAndTimersEditTimer;
                    RightNavigationItems =
                    [
                        new(FontImageEnum.TrashCanList, new RelayCommand(DeleteAlarmAsync))
                    ];

                    // The timer's end is rebuilt as creation time-of-day plus duration, added to
                    // today. For example, TimeOfCreation 36000 (10:00) plus Duration 900 gives
                    // 10:15. A missing creation time counts as midnight, and a sum past 24 hours
                    // lands on tomorrow's date.
                    SelectedTime = DateTime.Today.Add(TimeSpan.FromSeconds(_timer.TimeOfCreation ?? 0).Add(TimeSpan.FromSeconds(_timer.Duration)));

                    if (_timer.AlarmAction.AlarmType is not (AlarmTypeEnum.Standby or AlarmTypeEnum.AllStandby))
                    {
                        _mediaCellViewModel.InfoValue = _timer.TimerLabel ?? string.Empty;
                    }

                    _standbyCellViewModel.Value = _timer.AlarmAction.AlarmType == AlarmTypeEnum.Standby;
                    _standbyAllCellViewModel.Value = _timer.AlarmAction.AlarmType == AlarmTypeEnum.AllStandby;
                    _volumeSliderViewModel.Value = _timer.AlarmAction.AlarmVolume;
                }
                else
                {
                    // A new item starts at the product's current volume rather than at the
                    // slider's default of 0.
                    _volumeSliderViewModel.Value = _product.Volume.CurrentVolume;

                    // CanSave needs at least one repeat day on non-Mozart products, so today's
                    // weekday is preselected for them.
                    if (!_product.ProductType.Capabilities.TypeCapabilities.SupportsMozart)
                    {
                        RepeatDays = GetSelectedDays();
                    }
                }
            }
        }

        /// <summary>
        /// Builds the sheet contents, shows the sheet and applies the pick. The radio group is
        /// always present, even when empty. Playlists are fetched only on Mozart products and only
        /// when the user is authenticated with the selected music provider.
        /// </summary>
        private async void NavigateToSelectMedia()
        {
            var cachedFavoriteRadioStations = NetRadioClient.GetCachedFavorites();
            var favoriteRadioStations = new List<SelectableCellViewModelBase>();
            var currentMusicProvider = new List<SelectableCellViewModelBase>();

            if (cachedFavoriteRadioStations is not null)
            {
                // Each station cell carries the NetRadioInfo itself as its identification object;
                // the branch below recognizes a station pick by that type.
                favoriteRadioStations.AddRange(cachedFavoriteRadioStations.Select(x =>
                        new SelectableActionCellViewModel(x.Title, null, null, null, GetImageUrl(x), x, null)
                ));
            }

            var listItems = new List<SelectableCellGroupViewModel>
            {
                new(new(favoriteRadioStations), FeatureResources.GeneralRadio),
            };

            List<AlarmActionItemViewModel> listOfPlaylists = [];

            if (_product.ProductType.Capabilities.TypeCapabilities.SupportsMozart)
            {
                // Tidal is used when it is the selected provider; any other provider falls through
                // to Deezer.
                if (_newMusicManager.Value.SelectedMusicProvider == MusicProviderTypesEnum.Tidal)
                {
                    if (await _tidalIdentity.Value.IsAuthenticatedAsync())
                    {
                        listOfPlaylists = await GetTidalPlaylistsAsync();
                    }
                }
                else
                {
                    if (await DeezerApi.AccessToken.IsAuthenticatedAsync())
                    {
                        listOfPlaylists = await GetDeezerPlaylistsAsync();
                    }
                }

                // The list starts out empty, so on Mozart products the playlists group is added
                // even when the user is not signed in; it then has no entries.
                if (listOfPlaylists is not null)
                {
                    currentMusicProvider.AddRange(listOfPlaylists.Select(x =>
                            new SelectableActionCellViewModel(x.Name, null, null, ConvertToImageType(x.PresetIcon), x.ImageUrl, x, null)
                    ));

                    listItems.Add(new(new(currentMusicProvider), FeatureResources.GeneralMyPlaylists));
                }
            }

            var heroListSheetModel = new HeroListSheetModel(FeatureResources.ProductAlarmsAndTimersChooseAlarmMedia, null, null, listItems);

            var sheetManagerResult = await SheetManager.DisplayHeroListSheetAsync(heroListSheetModel);

            // A dismissed sheet, or one returned without an object, leaves the previous selection
            // and the standby state untouched. The branches tell radio stations, playlist items
            // and ready-made AlarmInfo values apart by runtime type.
            if (sheetManagerResult?.IdentificationObject is not null)
            {
                if (sheetManagerResult.IdentificationObject is NetRadioInfo netRadioInfo)
                {
                    // A radio pick becomes a NetRadio action with the station id and an image
                    // chosen by GetImageUrl.
                    _selectedMedia = new(netRadioInfo.Title, AlarmTypeEnum.NetRadio, netRadioInfo.Id, GetImageUrl(netRadioInfo));
                    _standbyCellViewModel.Value = false;
                    _standbyAllCellViewModel.Value = false;
                    // The label is assigned after the standby cells are cleared. If clearing them
                    // raises ValueChanged, OnStandbyCellValueChanged therefore cannot wipe the new
                    // label.
                    _mediaCellViewModel.InfoValue = netRadioInfo.Title;
                }
                else if (sheetManagerResult.IdentificationObject is AlarmActionItemViewModel alarmActionItemViewModel)
                {
                    _selectedMedia = new(alarmActionItemViewModel.Name, alarmActionItemViewModel.AlarmType, alarmActionItemViewModel.Id, alarmActionItemViewModel.ImageUrl);
                    _standbyCellViewModel.Value = false;
                    _standbyAllCellViewModel.Value = false;
                    _mediaCellViewModel.InfoValue = alarmActionItemViewModel.Name;
                }
                else if (sheetManagerResult.IdentificationObject is AlarmInfo alarmInfo)
                {
                    _selectedMedia = alarmInfo;
                    _standbyCellViewModel.Value = false;
                    _standbyAllCellViewModel.Value = false;
                    _mediaCellViewModel.InfoValue = alarmInfo.Name;
                }
            }

            // A new label or a cleared standby state can change whether saving is allowed.
            SaveCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Runs the save path that matches the page mode and the standby state. It navigates back
        /// whether or not the save succeeded; a failure is only logged.
        /// </summary>
        private async void SaveAndGoBack()
        {
            // Either standby option counts as standby. Which one applies is decided inside the
            // save methods, and Standby wins if both are set.
            var isStandby = _standbyCellViewModel.Value || _standbyAllCellViewModel.Value;
            bool isSuccess;

            if (_isTimer)
            {
                isSuccess = await SaveTimerAsync(isStandby);
            }
            else
            {
                if (isStandby)
                {
                    isSuccess = await SaveStandbyAlarmAsync();
                }
                else
                {
                    isSuccess = await SaveAlarmAsync();
                }
            }

            if (!isSuccess)
            {
                _logger.Info("error creating or modiyfing alarm/timer");
            }

            NavigationService.GoBack();
        }

        /// <summary>
        /// With isStandby set, the action is Standby or AllStandby depending on the standby cell;
        /// otherwise it is the picked media, which may be null. An existing timer is replaced by
        /// cancelling it and adding a new one. A new timer needs an action.
        /// </summary>
        private async Task<bool> SaveTimerAsync(bool isStandby = false)
        {
            var result = false;
            var selectedTimerAction = isStandby
                ? _standbyCellViewModel.Value
                    ? AlarmInfo.CreateStandby()
                    : AlarmInfo.CreateAllStandby()
                : _selectedMedia;

            if (_timer is not null)
            {
                // Each field of an existing timer changes only when a new action was picked and
                // its value differs. Otherwise the timer's current id, type and label are kept.
                var changedTimerActionId = _timer.AlarmAction.AlarmActionId != selectedTimerAction?.Id && selectedTimerAction is not null
                    ? selectedTimerAction.Id
                    : _timer.AlarmAction.AlarmActionId;
                var changedTimerActionType = _timer.AlarmAction.AlarmType != selectedTimerAction?.AlarmType && selectedTimerAction is not null
                    ? selectedTimerAction.AlarmType
                    : _timer.AlarmAction.AlarmType;
                var changedTimerActionLabel = _timer.TimerLabel != selectedTimerAction?.Name && selectedTimerAction is not null
                    ? selectedTimerAction.Name
                    : _timer.TimerLabel;

                var updatedAction = new AlarmAction(changedTimerActionId, 0, changedTimerActionType, _volumeSliderViewModel.Value, _newMusicManager.Value.SelectedMusicProvider);

                var selectedTime = GetSelectedTime();
                // The duration runs from now to the picked time. Only whole hours and minutes of
                // the difference are kept, plus one minute. For example, picked 10:15:00 and now
                // 10:00:30 give a difference of 14:30 and a duration of 0:15, which is 900
                // seconds.
                var timeDifference = selectedTime - DateTime.Now.TimeOfDay;
                var adjustedDuration = new TimeSpan(timeDifference.Hours, timeDifference.Minutes + 1, 0);
                // A picked time earlier than now wraps to the next day. For example, picked 09:00
                // and now 10:00 give TimeSpan(-1, 1, 0), which is -59 minutes; adding a day yields
                // 23:01.
                if (adjustedDuration < TimeSpan.Zero)
                {
                    adjustedDuration += TimeSpan.FromDays(1);
                }

                // The creation time is stored as seconds since midnight now. SetAddOrEditValues
                // reads it back and adds Duration to show the end time.
                var updatedTimer = new TimerItem(
                    updatedAction,
                    changedTimerActionLabel,
                    TimerStateEnum.Running,
                    Convert.ToInt32(adjustedDuration.TotalSeconds),
                    Guid.Empty,
                    Convert.ToInt32(DateTime.Now.TimeOfDay.TotalSeconds)
                );

                // The old timer is cancelled first, and the new one is added only if the cancel
                // succeeds. A timer without an id, or a failed cancel, leaves result false, but
                // the modify analytics message is still published.
                if (_timer.TimerId is Guid oldTimerId)
                {
                    if (await _product.Alarm.CancelTimerAsync(oldTimerId))
                    {
                        result = await _product.Alarm.AddTimerAsync(updatedTimer);
                    }
                }

                TinyMessengerHub.Publish(MozartAlamAnalyticsMessageBase.ModifyTimer(_product.ProductInfo, changedTimerActionType.ToString()));
            }
            else
            {
                // A new timer without media or standby cannot be built. The debugger break fires
                // only when a debugger is attached, and false makes SaveAndGoBack log the failure.
                if (selectedTimerAction is null)
                {
                    if (Debugger.IsAttached)
                    {
                        Debugger.Break();
                    }

                    return false;
                }

                var timerAction = new AlarmAction(selectedTimerAction.Id, 0, selectedTimerAction.AlarmType, _volumeSliderViewModel.Value, _newMusicManager.Value.SelectedMusicProvider);
                var selectedTime = GetSelectedTime();
                // Same duration rule as for an edited timer: the difference is truncated to
                // minutes plus one, then wrapped by a day if negative.
                var timeDifference = selectedTime - DateTime.Now.TimeOfDay;

                var timerDuration = new TimeSpan(timeDifference.Hours, timeDifference.Minutes + 1, 0);
                if (timerDuration < TimeSpan.Zero)
                {
                    timerDuration += TimeSpan.FromDays(1);
                }

                // The label is the media cell text, which is empty after a standby toggle has
                // cleared it.
                var timer = new TimerItem(timerAction, _mediaCellViewModel.InfoValue ?? string.Empty, TimerStateEnum.Running, Convert.ToInt32(timerDuration.TotalSeconds), Guid.Empty, Convert.ToInt32(DateTime.Now.TimeOfDay.TotalSeconds));

                result = await _product.Alarm.AddTimerAsync(timer);

                TinyMessengerHub.Publish(MozartAlamAnalyticsMessageBase.CreateTimer(_product.ProductInfo, selectedTimerAction.ToString()));
            }

            return result;
        }

        /// <summary>
        /// Saves an alarm whose action puts the product in standby; the standby cell chooses
        /// Standby, otherwise AllStandby. Analytics depend on the page's incoming _alarmType, so a
        /// message is published only when that type is Standby or AllStandby.
        /// </summary>
        private async Task<bool> SaveStandbyAlarmAsync()
        {
            var result = false;
            var selectedMedia = _standbyCellViewModel.Value
                ? AlarmActionItemViewModel.CreateStandby()
                : AlarmActionItemViewModel.CreateAllStandby();

            if (_alarm is not null)
            {
                // ModifyExistingAlarm first applies the time, days, volume and label from the
                // page. The action id and type are then overwritten with the standby action.
                _alarm = ModifyExistingAlarm(_alarm);
                _alarm.AlarmAction.AlarmActionId = selectedMedia.Id;
                _alarm.AlarmAction.AlarmType = selectedMedia.AlarmType;

                // Without an alarm id, no modify call is made and result stays false.
                if (_alarm.AlarmId is Guid selectedAlarmId)
                {
                    result = await _product.Alarm.ModifyAlarmAsync(selectedAlarmId, _alarm, null);
                }

                switch (_alarmType)
                {
                    case AlarmTypeEnum.Standby:
                        TinyMessengerHub.Publish(MozartAlamAnalyticsMessageBase.ModifyStandby(_product.ProductInfo));
                        break;
                    case AlarmTypeEnum.AllStandby:
                        TinyMessengerHub.Publish(MozartAlamAnalyticsMessageBase.ModifyAllStandby(_product.ProductInfo));
                        break;
                }
            }
            else
            {
                var alarmAction = new AlarmAction(selectedMedia.Id, 0, selectedMedia.AlarmType, _volumeSliderViewModel.Value, _newMusicManager.Value.SelectedMusicProvider);
                // The schedule falls back to today's weekday when no days were picked, while
                // autoRepeat below reflects only the explicit picks. A time of 07:30 is stored as
                // 27000 seconds.
                var alarmSchedule = new AlarmSchedule(GetSelectedDays(), Convert.ToInt32(GetSelectedTime().TotalSeconds));
                var autoRepeat = _repeatDays.Any();
                const bool enabled = true;
                // Standby alarms are created with an empty label, whatever the media cell holds.
                var alarmLabel = string.Empty;
                var alarmItem = new AlarmItem(alarmAction, autoRepeat, enabled, Guid.Empty, alarmLabel, alarmSchedule);
                result = await _product.Alarm.AddAlarmAsync(alarmItem, null);

                switch (_alarmType)
                {
                    case AlarmTypeEnum.Standby:
                        TinyMessengerHub.Publish(MozartAlamAnalyticsMessageBase.CreateStandby(_product.ProductInfo));
                        break;
                    case AlarmTypeEnum.AllStandby:
                        TinyMessengerHub.Publish(MozartAlamAnalyticsMessageBase.CreateAllStandby(_product.ProductInfo));
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Saves an alarm that plays media. An edit keeps each action field unless a differing
        /// media was picked. Creating one requires picked media and passes it along to
        /// AddAlarmAsync.
        /// </summary>
        private async Task<bool> SaveAlarmAsync()
        {
            var result = false;

            if (_alarm is not null)
            {
                // These values are computed before ModifyExistingAlarm runs, because that call
                // replaces AlarmLabel with the media cell text. Comparing afterwards would compare
                // against the new text.
                var changedAlarmActionId = _alarm.AlarmAction.AlarmActionId != _selectedMedia?.Id && _selectedMedia is not null
                    ? _selectedMedia.Id
                    : _alarm.AlarmAction.AlarmActionId;
                var changedAlarmActionType = _alarm.AlarmAction.AlarmType != _selectedMedia?.AlarmType && _selectedMedia is not null
                    ? _selectedMedia.AlarmType
                    : _alarm.AlarmAction.AlarmType;
                var changedAlarmActionLabel = _alarm.AlarmLabel != _selectedMedia?.Name && _selectedMedia is not null
                    ? _selectedMedia.Name
                    : _alarm.AlarmLabel;

                _alarm = ModifyExistingAlarm(_alarm);
                // These assignments restore the action and label picked above. That overrides what
                // ModifyExistingAlarm wrote into the label.
                _alarm.AlarmAction.AlarmType = changedAlarmActionType;
                _alarm.AlarmAction.AlarmActionId = changedAlarmActionId;
                _alarm.AlarmLabel = changedAlarmActionLabel;

                if (_alarm.AlarmId is Guid selectedAlarmId)
                {
                    // _selectedMedia is passed along and is null when the user kept the existing
                    // media.
                    result = await _product.Alarm.ModifyAlarmAsync(selectedAlarmId, _alarm, _selectedMedia);
                }

                TinyMessengerHub.Publish(MozartAlamAnalyticsMessageBase.ModifyAlarm(_product.ProductInfo, changedAlarmActionType.ToString()));
            }
            else
            {
                // A new media alarm cannot be created without a picked media. This returns false,
                // and the caller logs the failure.
                if (_selectedMedia is null)
                {
                    if (Debugger.IsAttached)
                    {
                        Debugger.Break();
                    }

                    return false;
                }

                var alarmAction = new AlarmAction(_selectedMedia.Id, 0, _selectedMedia.AlarmType, _volumeSliderViewModel.Value, _newMusicManager.Value.SelectedMusicProvider);
                var alarmSchedule = new AlarmSchedule(GetSelectedDays(), Convert.ToInt32(GetSelectedTime().TotalSeconds));
                // autoRepeat is true only when the user picked days. The schedule still carries
                // today's weekday for a one-off alarm.
                var autoRepeat = _repeatDays.Any();
                const bool enabled = true;
                var alarmLabel = _mediaCellViewModel.InfoValue ?? string.Empty;
                var alarmItem = new AlarmItem(alarmAction, autoRepeat, enabled, Guid.Empty, alarmLabel, alarmSchedule);
                result = await _product.Alarm.AddAlarmAsync(alarmItem, _selectedMedia);
                TinyMessengerHub.Publish(MozartAlamAnalyticsMessageBase.CreateAlarm(_product.ProductInfo, _selectedMedia.AlarmType.ToString()));
            }

            return result;
        }

        /// <summary>
        /// Mutates the given alarm in place and returns the same instance. It copies the picker
        /// time (seconds dropped), the days, the repeat flag, the volume and the media cell label,
        /// sets AlarmDuration to 0 and re-enables the alarm. Callers then overwrite the action
        /// fields.
        /// </summary>
        private AlarmItem ModifyExistingAlarm(AlarmItem alarm)
        {
            alarm.AlarmSchedule.TimeOfTheDayInSeconds = Convert.ToInt32(GetSelectedTime().TotalSeconds);
            alarm.AlarmSchedule.Days = GetSelectedDays();
            alarm.AutoRepeat = _repeatDays.Any();
            alarm.AlarmAction.AlarmVolume = _volumeSliderViewModel.Value;
            alarm.AlarmAction.AlarmDuration = 0;
            alarm.AlarmLabel = _mediaCellViewModel.InfoValue ?? string.Empty;
            alarm.Enabled = true;

            return alarm;
        }

        /// <summary>
        /// Asks for confirmation with a prompt naming the item type in lower case. On confirm, it
        /// deletes the alarm if one has an id, cancels the timer if one has an id, publishes
        /// analytics by _alarmType and navigates back. Results are only logged, and cancelling the
        /// prompt leaves the page open.
        /// </summary>
        private async void DeleteAlarmAsync()
        {
            // All media alarm types share one name, the standby types get a prefix, and any other
            // value gives an empty name in the prompt.
            var typeName = _alarmType switch
            {
                AlarmTypeEnum.Alarm => FeatureResources.ProductAlarmsAndTimersAlarm,
                AlarmTypeEnum.Clock => FeatureResources.ProductAlarmsAndTimersAlarm,
                AlarmTypeEnum.NetRadio => FeatureResources.ProductAlarmsAndTimersAlarm,
                AlarmTypeEnum.Playlist => FeatureResources.ProductAlarmsAndTimersAlarm,
                AlarmTypeEnum.AlarmList => FeatureResources.ProductAlarmsAndTimersAlarm,
                AlarmTypeEnum.Standby => FeatureResources.Standby + " " + FeatureResources.ProductAlarmsAndTimersAlarm,
                AlarmTypeEnum.AllStandby => FeatureResources.ProductAlarmTypeAllStandby + " " + FeatureResources.ProductAlarmsAndTimersAlarm,
                AlarmTypeEnum.Timer => FeatureResources.ProductAlarmsAndTimersTimer,
                _ => string.Empty
            };
            if (await DialogService.ShowPromptAsync(FeatureResources.ProductAlarmsAndTimersDeletePrompt.SafeFormat(typeName.ToLower()), null, FeatureResources.GeneralRemove, FeatureResources.GeneralCancel, false, false))
            {
                if (_alarm is not null
                    && _alarm.AlarmId is Guid alarmId)
                {
                    var result = await _product.Alarm.DeleteAlarmAsync(alarmId, _alarm.AlarmIdAsString);
                    _logger.Info($"deleted alarm {alarmId} with result {result}");
                }

                if (_timer is not null
                    && _timer.TimerId is Guid timerId)
                {
                    var result = await _product.Alarm.CancelTimerAsync(timerId);
                    _logger.Info($"cancelled timer {timerId} with result {result}");
                }

                switch (_alarmType)
                {
                    case AlarmTypeEnum.AllStandby:
                        TinyMessengerHub.Publish(MozartAlamAnalyticsMessageBase.DeleteAllStandby(_product.ProductInfo));
                        break;
                    case AlarmTypeEnum.Standby:
                        TinyMessengerHub.Publish(MozartAlamAnalyticsMessageBase.DeleteStandby(_product.ProductInfo));
                        break;
                    case AlarmTypeEnum.Alarm:
                    case AlarmTypeEnum.Clock:
                    case AlarmTypeEnum.NetRadio:
                    case AlarmTypeEnum.Playlist:
                    case AlarmTypeEnum.AlarmList:
                        TinyMessengerHub.Publish(MozartAlamAnalyticsMessageBase.DeleteAlarm(_product.ProductInfo, _alarmType.ToString()));
                        break;
                    case AlarmTypeEnum.Timer:
                        TinyMessengerHub.Publish(MozartAlamAnalyticsMessageBase.DeleteTimer(_product.ProductInfo, _alarmType.ToString()));
                        break;
                }

                NavigationService.GoBack();
            }
        }

        /// <summary>
        /// Fetches the user's Tidal playlists and wraps each one through AppTidalPlaylist together
        /// with the user id string, which is empty when there is none. Each becomes a Playlist
        /// action item with its title, id string and small image URL. A null response or a null
        /// Items list yields an empty list.
        /// </summary>
        private async Task<List<AlarmActionItemViewModel>> GetTidalPlaylistsAsync()
        {
            var currentUserPlaylists = await _tidalApi.Value.UserPlaylists.GetAllPlaylistsForUserAsync(0, 10, true);

            if (currentUserPlaylists is not null)
            {
                return currentUserPlaylists.Items?
                    .Select(x => x.Playlist)
                    .Select(playlist => new AppTidalPlaylist(playlist, _tidalIdentity.Value.UserId?.ToString() ?? string.Empty))
                    .ToList()
                    .Select(x => new AlarmActionItemViewModel(x.Title, string.Empty, AlarmTypeEnum.Playlist, x.Id.ToString(), x.Image.SmallImageUrl, MenuIcons.Undefined))
                    .ToList() ?? [];
            }

            return [];
        }

        /// <summary>
        /// Maps each Deezer playlist to a Playlist action item with its title, id string and small
        /// picture. A null response yields an empty list.
        /// </summary>
        private async Task<List<AlarmActionItemViewModel>> GetDeezerPlaylistsAsync()
        {
            ICollection<DeezerPlaylist> deezerPlaylistResult = await DeezerApi.User.GetPlaylistsAsync();
            if (deezerPlaylistResult is not null)
            {
                return deezerPlaylistResult.Select(x => new AlarmActionItemViewModel(x.Title, string.Empty,
                                                    AlarmTypeEnum.Playlist, x.Id.ToString(), x.PictureSmall, MenuIcons.Undefined)).ToList() ?? new List<AlarmActionItemViewModel>();
            }
            else
            {
                return new List<AlarmActionItemViewModel>();
            }
        }

        /// <summary>
        /// Picks the image with the smallest first dimension among those at least 64 in both
        /// dimensions. If none qualify, it takes the image with the largest first dimension, and it
        /// returns an empty string when there are no images. For example, sizes 32, 80 and 120 give
        /// 80, while sizes 32 and 48 give 48.
        /// </summary>
        private string GetImageUrl(NetRadioInfo radioItem)
        {
            var preferredSize = 64;
            var relevant = radioItem.GetImages()
                .Where(i => i.Size.Item1 >= preferredSize && i.Size.Item2 >= preferredSize);
            var mapped = relevant
                             .FirstOrDefault(i => i.Size.Item1 == relevant.Min(j => j.Size.Item1))
                         ?? radioItem.GetImages()
                             .FirstOrDefault(i => i.Size.Item1 == radioItem.GetImages().Max(j => j.Size.Item1));
            return mapped?.ImageAddress ?? String.Empty;
        }

        /// <summary>
        /// Five preset icons map to an image type. Null and every other value give null, so the
        /// playlist cell shows no preset icon; both playlist fetchers pass MenuIcons.Undefined.
        /// </summary>
        private ImageType? ConvertToImageType(MenuIcons? presetIcon)
        {
            if (presetIcon == null)
            {
                return null;
            }

            switch (presetIcon)
            {
                case MenuIcons.Asterisk:
                    return ImageType.AppHeartMono_;
                case MenuIcons.Exclamation:
                    return ImageType.AppChangeMono_;
                case MenuIcons.Heart:
                    return ImageType.AppWaterMono_;
                case MenuIcons.One:
                    return ImageType.AppCrossMono_;
                case MenuIcons.ExclamationCirclePrimary:
                    return ImageType.AppCD_Colored_;
            }

            return null;
        }

        /// <summary>
        /// Saving needs either a media label or a standby choice. On top of that, non-Mozart
        /// products need a repeat day. For example, a non-Mozart product with a radio station
        /// picked but no days selected returns false.
        /// </summary>
        private bool CanSave()
        {
            return (!string.IsNullOrEmpty(_mediaCellViewModel.InfoValue) ||
                _standbyCellViewModel.Value ||
                _standbyAllCellViewModel.Value) &&
                (_product!.ProductType.Capabilities.TypeCapabilities.SupportsMozart ||
                _repeatDays.Any()); // On Mozart you can save without selecting days - other products need some
        }

        /// <summary>
        /// Any standby toggle clears the media label, so a media pick and standby never show
        /// together. The slider is then shown only for Mozart products with both standby options
        /// off.
        /// </summary>
        private void OnStandbyCellValueChanged(object? sender, bool oldValue)
        {
            _mediaCellViewModel.InfoValue = string.Empty;
            ShowVolumeSlider = _product!.ProductType.Capabilities.TypeCapabilities.SupportsMozart &&
                !_standbyCellViewModel.Value &&
                !_standbyAllCellViewModel.Value;

            SaveCommand.RaiseCanExecuteChanged(); // If the user deselect STANDBY, he might not be able to save
        }

        /// <summary>
        /// Seconds are kept only in timer mode; alarms are truncated to the minute. For example,
        /// 07:30:45 becomes 07:30:00 for an alarm. The date part of SelectedTime is dropped.
        /// </summary>
        private TimeSpan GetSelectedTime()
        {
            return new TimeSpan(SelectedTime.TimeOfDay.Hours, SelectedTime.TimeOfDay.Minutes, IsTimer ? SelectedTime.TimeOfDay.Seconds : 0);
        }

        /// <summary>
        /// Returns today's weekday when no days are picked. Otherwise it returns the _repeatDays
        /// list itself, so callers that store it share that list instance.
        /// </summary>
        private List<DayOfWeek> GetSelectedDays()
        {
            if (!_repeatDays.Any())
            {
                return [DateTime.Now.DayOfWeek];
            }

            return _repeatDays;
        }
    }
}
