/*
 * Builds a product-control tile that summarises a product's alarms and timers and opens a sheet
 * listing them. On initialize it loads Deezer and Tidal playlists, when signed in, so list entries
 * can show artwork. When the product comes online, or after the sheet closes, UpdateAlarmsAsync
 * reloads alarms and timers from Product.Alarm, sorts them, records whether the maximum counts are
 * reached, and sets the tile's Title and Value to the soonest alarm or a live timer countdown.
 * Pressing the tile builds cells from the last loaded lists, shows them in a hero list sheet, and
 * sends the chosen cell to the create or edit flow. The create flow checks the maximum-reached
 * flags from the last refresh.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using OneApp.Controls.Converters;
using OneApp.Controls.Helpers;
using OneApp.Controls.Messages;
using OneApp.Controls.ViewModels.SelectableCells;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Media;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product.AlarmsAndTimers;
using OneApp.Core.Models.Product.Media;
using OneApp.Core.Models.Product.Preset;
using OneApp.Core.Models.ProductControl;
using OneApp.Logging;
using OneApp.Managers.Data;
using OneApp.Managers.Data.Cache;
using OneApp.Navigations;
using OneApp.Sources.Deezer.Api;
using OneApp.Sources.Deezer.Entities;
using OneApp.Sources.Radio.Clients;
using OneApp.Sources.Radio.Extensions;
using OneApp.Sources.Tidal.Access;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Entities;
using OneApp.Sources.Tidal.Models;
using OneApp.Strings;
using OneApp.Utilities.Threading;
using OneApp.ViewModels.ProductControl.Alarms;
using System.Timers;

namespace OneApp.ViewModels.ProductControl.Tiles;

public class ProductControlAlarmsAndTimersTileViewModel : ProductControlTileViewModel
{
    private readonly INetRadioClient _netRadioClient;
    private readonly IDeezerApi _deezerApi;
    private readonly ILanguageProvider _languageProvider;

    private readonly ITidalIdentity _tidalIdentity;
    private readonly ITidalApi _tidalApi;

    /// <summary>
    /// Filled and sorted by UpdateAlarmsAsync; they stay null until the first refresh, and
    /// OnTilePressed skips a null list.
    /// </summary>
    private List<AlarmItem> _alarms;
    private List<TimerItem> _timers;
    /// <summary>
    /// Rebuilt on every tile press; alarm cells subscribe to ValueChanged, and that subscription is
    /// removed once the sheet closes.
    /// </summary>
    private List<SelectableCellViewModel> _alarmList = new List<SelectableCellViewModel>();
    private List<SelectableCellViewModel> _timerList = new List<SelectableCellViewModel>();
    /// <summary>
    /// Looked up by SetItemProperties for artwork; they stay empty when the matching service is not
    /// signed in.
    /// </summary>
    private List<DeezerPlaylist> _allDeezerPlaylists = new List<DeezerPlaylist>();
    private List<AppTidalPlaylist> _allTidalPlaylists = new List<AppTidalPlaylist>();

    /// <summary>
    /// Nullable flags are null before the first refresh, and callers test them with == true, so a
    /// null flag lets creation go ahead.
    /// </summary>
    private bool? _maximumNumberOfAlarmsReached;
    private bool? _maximumNumberOfTimersReached;
    /// <summary>
    /// Kept only so the "maximum reached" notification can show the allowed count.
    /// </summary>
    private int? _maxNumberOfAlarms;
    private bool _supportsTimers;
    /// <summary>
    /// One-second countdown for the soonest timer; each refresh disposes it before it may create a
    /// new one.
    /// </summary>
    private System.Timers.Timer? _timer;

    /// <summary>
    /// Services are resolved from ServiceHelper rather than injected; columns is passed through to
    /// the base tile.
    /// </summary>
    public ProductControlAlarmsAndTimersTileViewModel(IProduct product, int columns = 2) : base(product, columns)
    {
        _netRadioClient = ServiceHelper.GetService<INetRadioClient>();
        _deezerApi = ServiceHelper.GetService<IDeezerApi>();
        _languageProvider = ServiceHelper.GetService<ILanguageProvider>();
        _tidalIdentity = ServiceHelper.GetService<ITidalIdentity>();
        _tidalApi = ServiceHelper.GetService<ITidalApi>();
    }

    public override ProductControlTileTypes TileType => ProductControlTileTypes.AlarmsAndTimers;
    public override FontImageEnum? FontImage => FontImageEnum.Alarm;
    public override bool LongPressEnabled => false;

    public override async void OnInitialize()
    {
        // This single capability decides both whether the timer group is shown in the sheet and
        // which title the tile starts with.
        _supportsTimers = Product.ProductType.Capabilities.TypeCapabilities.SupportsMozart;
        Title = _supportsTimers ? FeatureResources.ProductControlAlarmsAndTimers : FeatureResources.ProductControlAlarms;

        // Playlists are loaded before base initialization so SetItemProperties can find
        // artwork; on any not-authenticated path the lists stay empty and entries show no image.
        _allDeezerPlaylists = await GetDeezerPlaylistsAsync();
        _allTidalPlaylists = await GetTidalPlaylistsAsync();
        base.OnInitialize();
    }

    /// <summary>
    /// The refresh is started without awaiting, so the base handler runs at once and Title and
    /// Value update later.
    /// </summary>
    public override void OnProductChangedToOnline()
    {
        BackgroundTask.RunNonBlocking(UpdateAlarmsAsync());
        base.OnProductChangedToOnline();
    }

    /// <summary>
    /// The sheet is built from the _alarms and _timers snapshot of the last refresh; no fresh fetch
    /// happens before it opens.
    /// </summary>
    public override async void OnTilePressed(Rect? originBounds = null)
    {
        base.OnTilePressed();
        // New lists are created so cells and event subscriptions from an earlier press are not
        // reused.
        _alarmList = new List<SelectableCellViewModel>();
        _timerList = new List<SelectableCellViewModel>();

        if (_alarms != null)
        {
            foreach (var alarm in _alarms)
            {
                var alarmVM = new AlarmViewModel(isEditable: true, alarmItem: alarm);
                SetItemProperties(alarmVM, alarm.AlarmAction);
                AddToList(alarmVM);
            }
        }

        if (_timers != null)
        {
            foreach (var timer in _timers)
            {
                // Timers are also wrapped in AlarmViewModel; AddToList tells them apart by whether
                // AlarmItem or TimerItem is set.
                var alarmVM = new AlarmViewModel(isEditable: true, timerItem: timer);
                SetItemProperties(alarmVM, timer.AlarmAction);
                AddToList(alarmVM);
            }
        }

        // The create cell carries AlarmTypeEnum.Radio as its identification, so creating an alarm
        // from the sheet starts with that type, while the timer group's create cell carries Timer.
        var alarmCellGroup = new SelectableCellGroupViewModel(
            new ObservableCollection<SelectableCellViewModelBase>(_alarmList),
            FeatureResources.ProductControlAlarms,
            new SelectableActionCellViewModel(FeatureResources.ProductAlarmsAndTimersCreateAlarm, FontImageEnum.AddCircleOutline, null, null, AlarmTypeEnum.Radio),
            FeatureResources.AlarmSheetNoAlarmsText
            );

        List<SelectableCellGroupViewModel> cellGroups;

        if (_supportsTimers)
        {
            var timerCellGroup = new SelectableCellGroupViewModel(
            new ObservableCollection<SelectableCellViewModelBase>(_timerList),
            FeatureResources.ProductControlTimers,
            new SelectableActionCellViewModel(FeatureResources.ProductAlarmsAndTimersCreateTimer, FontImageEnum.Time, null, null, AlarmTypeEnum.Timer),
            FeatureResources.AlarmSheetNoTimersText
            );
            cellGroups = new List<SelectableCellGroupViewModel>() { alarmCellGroup, timerCellGroup };
        }
        else
        {
            cellGroups = new List<SelectableCellGroupViewModel>() { alarmCellGroup };
        }

        // Only the cell groups carry content; the other arguments are null or empty strings.
        var model = new HeroListSheetModel(
            null,
            "",
            "",
            cellGroups);

        // Awaits until the sheet closes; the result is the chosen cell, or null when the sheet is
        // dismissed.
        var activitySelected = await SheetManager.DisplayHeroListSheetAsync(model);

        // Unsubscribing here stops the discarded cells from calling the product if they raise
        // ValueChanged after the sheet is gone.
        _alarmList?.ForEach(x =>
        {
            if (x is SelectableAlarmCellViewModel alarmCellViewModel)
            {
                alarmCellViewModel.ValueChanged -= OnAlarmEnabledChanged;
            }
        });

        // Create cells identify with an AlarmTypeEnum and list cells with an AlarmViewModel; a
        // null result falls to default and nothing is opened.
        switch (activitySelected?.IdentificationObject)
        {
            case AlarmTypeEnum alarmType:
                NavigateToCreateAlarm(alarmType);
                break;
            case AlarmViewModel alarm:
                NavigateToEditAlarm(alarm);
                break;
            default:
                break;
        }

        // Refreshes after every close, so toggles or edits made through the sheet show up on the
        // tile.
        BackgroundTask.RunNonBlocking(UpdateAlarmsAsync());
    }

    /// <summary>
    /// Formats the item's time with the language provider's time format and adds a cell to the
    /// alarm or timer list; an item with neither part set adds nothing.
    /// </summary>
    private void AddToList(AlarmViewModel alarm)
    {
        var firstDayOfTheWeek = _languageProvider.GetFirstDayOfTheWeek();
        if (alarm.AlarmItem != null)
        {
            // For example 27000 seconds gives 7 hours and 27000 % 3600 = 1800, then 1800 / 60 = 30
            // minutes, so 07:30; leftover seconds are dropped.
            int hours = alarm.AlarmItem.AlarmSchedule.TimeOfTheDayInSeconds / 3600; // Get the hours part
            int minutes = alarm.AlarmItem.AlarmSchedule.TimeOfTheDayInSeconds % 3600 / 60; // Get the minutes part

            // Today's date only carries the time so it can be formatted; the date itself is not
            // shown.
            var time = DateTime.Now.Date.AddHours(hours).AddMinutes(minutes);
            string formattedTime = time.ToString(_languageProvider.GetTimeFormat());

            // Active days are passed only when AutoRepeat is true, so one-off alarms show no day
            // markers; the switch reflects the alarm's Enabled value.
            var item = new SelectableAlarmCellViewModel(
                switchTitle: formattedTime,
                leftImageSource: alarm?.ImageUrl ?? string.Empty,
                leftImageType: Convert(alarm?.PresetIcon),
                switchValue: alarm?.AlarmItem.Enabled,
                activeDays: alarm?.AlarmItem.AutoRepeat == true ? alarm?.AlarmItem.AlarmSchedule.Days : null,
                firstDayOfWeek: firstDayOfTheWeek)
            {
                IdentificationObject = alarm
            };
            // Only alarm cells get the enable handler; timer cells are built without a switch
            // value.
            item.ValueChanged += OnAlarmEnabledChanged;
            _alarmList.Add(item);
        }
        else if (alarm.TimerItem != null)
        {
            // The end time is TimeOfCreation (seconds since midnight) plus Duration, with missing
            // values taken as 0; e.g. 3600 + 5400 gives 02:30.
            var endTime = DateTime.Today.Add(TimeSpan.FromSeconds(alarm.TimerItem?.TimeOfCreation ?? 0)).AddSeconds(alarm.TimerItem?.Duration ?? 0);
            string formattedTime = endTime.ToString(_languageProvider.GetTimeFormat());

            var item = new SelectableAlarmCellViewModel(
                switchTitle: formattedTime,
                leftImageSource: alarm?.ImageUrl ?? string.Empty,
                leftImageType: Convert(alarm?.PresetIcon),
                firstDayOfWeek: firstDayOfTheWeek)
            {
                IdentificationObject = alarm
            };
            _timerList.Add(item);
        }
    }

    /// <summary>
    /// Sends enable or disable to the product for the alarm behind the toggled cell; a false or
    /// null value disables, and an alarm without an AlarmId does nothing.
    /// </summary>
    private async void OnAlarmEnabledChanged(object? sender, bool? isEnabled)
    {
        if (sender is SelectableAlarmCellViewModel cell)
        {
            if (cell.IdentificationObject is AlarmViewModel alarmViewModel)
            {
                if (alarmViewModel?.AlarmItem?.AlarmId is { } id)
                {
                    if (isEnabled == true)
                    {
                        await Product.Alarm.EnableAlarmAsync(id);
                    }
                    else
                    {
                        await Product.Alarm.DisableAlarmAsync(id);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs synchronously and uses only cached radio favourites and the playlists loaded in
    /// OnInitialize.
    /// </summary>
    private void SetItemProperties(AlarmViewModel alarmVM, AlarmAction alarmAction)
    {
        switch (alarmAction.AlarmType)
        {
            case AlarmTypeEnum.Preset:
                // The action id, such as "preset2" or "2", is mapped to a PresetKey and then to a
                // menu icon.
                alarmVM.PresetIcon = FavouriteConverter.ConvertToMenuIcon(Convert(alarmAction.AlarmActionId));
                break;
            case AlarmTypeEnum.Product:
            case AlarmTypeEnum.Source:
                alarmVM.PresetIcon = MenuIcons.Source;
                break;
            case AlarmTypeEnum.Radio:
                // A favourite is matched by Id in the cached list; with no match GetImageUrl
                // receives null and returns an empty string.
                var radioItem = _netRadioClient.GetCachedFavorites()?.Where(x => x.Id == alarmAction.AlarmActionId).FirstOrDefault();
                alarmVM.ImageUrl = GetImageUrl(radioItem);
                break;
            case AlarmTypeEnum.Spotify:
                alarmVM.PresetIcon = MenuIcons.Spotify;
                break;
            case AlarmTypeEnum.MusicProvider:
                if (alarmAction.MusicProvider == MusicProviderTypesEnum.Deezer)
                {
                    // Deezer ids are numeric, so they are compared as strings with the alarm's
                    // action id.
                    var deezerItem = _allDeezerPlaylists.FirstOrDefault(x => x.Id.ToString() == alarmAction.AlarmActionId);
                    if (deezerItem == null)
                    {
                        // Without a matching playlist, the method returns and ImageUrl is left
                        // unset.
                        return;
                    }
                    alarmVM.ImageUrl = deezerItem.PictureSmall;
                }
                if (alarmAction.MusicProvider == MusicProviderTypesEnum.Tidal)
                {
                    // Tidal ids are compared as strings directly.
                    var tidalItem = _allTidalPlaylists.FirstOrDefault(x => x.Id == alarmAction.AlarmActionId);
                    if (tidalItem == null)
                    {
                        return;
                    }
                    alarmVM.ImageUrl = tidalItem.Image.SmallImageUrl;
                }
                break;
            case AlarmTypeEnum.CustomContainer:
                alarmVM.PresetIcon = MenuIcons.QS;
                break;
            default:
                break;
        }
    }

    private async Task UpdateAlarmsAsync()
    {
        // Alarms and timers are fetched one after the other; either may come back null.
        _alarms = await Product.Alarm.GetAllAlarmsAsync();
        _timers = await Product.Alarm.GetAllTimersAsync();

        // Alarms are ordered by time of day and timers by duration; this order is what the sheet
        // lists show.
        _alarms = _alarms?.OrderBy(x => x.AlarmSchedule.TimeOfTheDayInSeconds).ToList();
        _timers = _timers?.OrderBy(x => x.Duration).ToList();

        // A null list counts as zero items.
        var currentNumberOfAlarms = _alarms?.Count ?? 0;
        var currentNumberOfTimers = _timers?.Count ?? 0;

        _maxNumberOfAlarms = await Product.Alarm.GetMaximumAllowedAlarmsAsync();
        var maxNumberOfTimers = await Product.Alarm.GetMaximumAllowedTimersAsync();

        // Equality is used, so if the allowed maximum is null the flag is false.
        _maximumNumberOfAlarmsReached = currentNumberOfAlarms == _maxNumberOfAlarms;
        _maximumNumberOfTimersReached = currentNumberOfTimers == maxNumberOfTimers;

        // An alarm whose Enabled is null counts as active; any timer at all counts.
        bool hasValidAlarms = (_alarms?.Any(x => x.Enabled != false)) == true;
        bool hasValidTimers = _timers?.Any() == true;

        IsActive = hasValidAlarms || hasValidTimers;

        bool isTimerSooner = false;

        // Stops a running countdown before deciding again which item the tile shows.
        _timer?.Dispose();

        if (IsActive)
        {
            var soonestAlarmTime = GetSoonestAlarmTime();
            var soonestTimerTime = GetSoonestTimerTime();

            // A timer wins when it exists and there is no alarm, or when it ends strictly earlier;
            // on a tie the alarm is shown.
            var timerSooner = soonestTimerTime.HasValue && (!soonestAlarmTime.HasValue || soonestTimerTime.Value < soonestAlarmTime.Value);

            isTimerSooner = timerSooner ? true : false;

            if (isTimerSooner && soonestTimerTime.HasValue)
            {
                var timerItem = soonestTimerTime.Value;
                // Ticks every 1000 ms; each tick recomputes the remaining time against
                // DateTime.Now, so missed ticks do not drift the display.
                _timer = new System.Timers.Timer(1000);

                ElapsedEventHandler? handler = null;
                handler = async (sender, e) =>
                {
                    var timeRemaining = timerItem - DateTime.Now;

                    // Once the timer end passes, the countdown stops, unsubscribes itself and
                    // refreshes, which picks the next item to show.
                    if (timeRemaining.TotalSeconds <= 0)
                    {
                        _timer.Stop();
                        _timer.Elapsed -= handler;
                        await UpdateAlarmsAsync();
                    }
                    else
                    {
                        Title = FeatureResources.ProductAlarmsAndTimersTimer;
                        string hourAbbreviation = FeatureResources.TimePickerHourAbbreviation;
                        string minuteAbbreciation = FeatureResources.TimePickerMinuteAbbreviation;
                        string secondsAbbreviation = FeatureResources.TimePickerSecondAbbreviation;

                        // For 1 h 5 min 7 s this gives hours, then "05" minutes and "07" seconds,
                        // each followed by its abbreviation; under an hour it shows e.g. 5 minutes
                        // and "07" seconds.
                        Value = timeRemaining.Hours <= 0
                            ? $"{timeRemaining.Minutes}{minuteAbbreciation} {timeRemaining.Seconds:D2}{secondsAbbreviation}"
                            : $"{timeRemaining.Hours}{hourAbbreviation} {timeRemaining.Minutes:D2}{minuteAbbreciation} {timeRemaining.Seconds:D2}{secondsAbbreviation}";
                    }
                };
                _timer.Elapsed += handler;

                _timer.Start();
            }
            else if (soonestAlarmTime.HasValue)
            {
                var alarm = soonestAlarmTime.Value;
                // The day prefix is empty for a later time today, otherwise an abbreviated day
                // name such as "Tue ".
                Value = GetAlarmDayText(alarm) + alarm.ToString(_languageProvider.GetTimeFormat());
                Title = FeatureResources.ProductAlarmsAndTimersAlarm;

                // Only alarms within five minutes are polled, once a second, until their time
                // passes; the refresh then moves the tile to the next occurrence.
                if (alarm <= DateTime.Now.AddMinutes(5))
                {
                    while (alarm > DateTime.Now)
                    {
                        await Task.Delay(1000); // Wait for 1 second before checking again
                    }
                    // Call UpdateAlarms async after waiting for the alarm time to pass
                    await UpdateAlarmsAsync();
                }
            }
        }
        else
        {
            // With no enabled alarm and no timer the tile shows no value, which leads to the
            // generic title below.
            Value = string.Empty;
        }

        // A non-empty Value selects the Timer or Alarm title, depending on which was chosen; an
        // empty Value restores the generic title.
        Title = Value != string.Empty ? (isTimerSooner ? FeatureResources.ProductAlarmsAndTimersTimer : FeatureResources.ProductAlarmsAndTimersAlarm) : FeatureResources.ProductControlAlarmsAndTimers;
    }

    /// <summary>
    /// Returns the next occurrence across all enabled alarms and their scheduled days; alarms with
    /// no Days add nothing, and null means no enabled alarm has a day.
    /// </summary>
    private DateTime? GetSoonestAlarmTime()
    {
        var currentDayOfWeek = DateTime.Now.DayOfWeek;
        DateTime? soonestAlarmTime = null;
        TimeSpan minTimeDifference = TimeSpan.MaxValue;

        _alarms?.Where(alarm => alarm.Enabled != false)
                .ToList()
                .ForEach(alarm =>
                {
                    foreach (var alarmDay in alarm.AlarmSchedule.Days ?? Enumerable.Empty<DayOfWeek>())
                    {
                        var timeOfTheDayInSeconds = alarm.AlarmSchedule.TimeOfTheDayInSeconds;
                        var day = (int)alarmDay;

                        // Days ahead are (alarm day - today + 7) % 7; e.g. today Wednesday (3) and
                        // a Monday (1) alarm gives (1 - 3 + 7) % 7 = 5 days.
                        var specificAlarmTime = DateTime.Now.Date.AddDays(((day - (int)currentDayOfWeek + 7) % 7)).AddSeconds(timeOfTheDayInSeconds);
                        var timeDifference = specificAlarmTime - DateTime.Now;

                        // A difference of exactly zero matches neither branch, so an alarm at this
                        // instant is skipped.
                        if (timeDifference > TimeSpan.Zero && timeDifference < minTimeDifference)
                        {
                            minTimeDifference = timeDifference;
                            soonestAlarmTime = specificAlarmTime;
                        }
                        // Check if the alarm time is before the current time and needs to be scheduled for next week
                        else if (timeDifference < TimeSpan.Zero)
                        {
                            // A same-day time that has already passed is moved one week ahead,
                            // e.g. a Wednesday 07:00 alarm checked Wednesday 09:00 becomes next
                            // Wednesday.
                            var nextWeekAlarmTime = specificAlarmTime.AddDays(7);
                            var nextWeekTimeDifference = nextWeekAlarmTime - DateTime.Now;
                            if (nextWeekTimeDifference < minTimeDifference)
                            {
                                minTimeDifference = nextWeekTimeDifference;
                                soonestAlarmTime = nextWeekAlarmTime;
                            }
                        }
                    }
                });
        return soonestAlarmTime;
    }

    /// <summary>
    /// Returns today's date plus the earliest timer end in seconds, or null when there are no
    /// timers.
    /// </summary>
    private DateTime? GetSoonestTimerTime()
    {
        DateTime? soonestTimerTime = null;

        if (_timers?.Any() == true)
        {
            // A timer ends at its TimeOfCreation, in seconds since midnight, plus its Duration; the
            // search starts at the largest end time so the first timer always replaces it.
            double minEndTime = double.MaxValue;
            _timers?.ForEach(x =>
            {
                var endTime = (x.TimeOfCreation ?? 0) + x.Duration;
                if (endTime < minEndTime)
                {
                    minEndTime = endTime;
                }
            });

            // The end time is built on today's date, e.g. created at 36000 s (10:00) with Duration
            // 900 gives 10:15 today.
            soonestTimerTime = DateTime.Today.Add(TimeSpan.FromSeconds(minEndTime));
        }
        return soonestTimerTime;
    }

    /// <summary>
    /// Builds the day prefix shown before the alarm time, using the current culture's abbreviated
    /// day names.
    /// </summary>
    private string GetAlarmDayText(DateTime soonestAlarmTime)
    {
        var currentDateTime = DateTime.Now;
        var currentDayOfWeek = currentDateTime.DayOfWeek;
        var alarmDayOfWeek = soonestAlarmTime.DayOfWeek;

        // Determine if the alarm is for today and yet to occur
        if (alarmDayOfWeek == currentDayOfWeek && soonestAlarmTime.TimeOfDay >= currentDateTime.TimeOfDay)
        {
            return string.Empty;
        }

        // Otherwise, just return the day abbreviation with a space
        return CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedDayName(alarmDayOfWeek) + " ";
    }

    /// <summary>
    /// The product info is placed in AlarmParameterCache before any navigation; every alarm type
    /// shares the alarm limit and Timer uses the timer limit.
    /// </summary>
    private void NavigateToCreateAlarm(AlarmTypeEnum alarmType)
    {
        AlarmParameterCache.ContentPageTransition(Product.ProductInfo, null, null, null);
        switch (alarmType)
        {
            case AlarmTypeEnum.Product:
            case AlarmTypeEnum.Spotify:
            case AlarmTypeEnum.Radio:
            case AlarmTypeEnum.Preset:
            case AlarmTypeEnum.Source:
            case AlarmTypeEnum.MusicProvider:
            case AlarmTypeEnum.CustomContainer:
                if (_maximumNumberOfAlarmsReached == true)
                {
                    // The message is filled with the maximum alarm count read at the last refresh.
                    AppServices.Notification.ShowNotification(new NotificationMessage(FeatureResources.ProductAlarmsAndTimersCreateAlarmMaxNumber.SafeFormat(_maxNumberOfAlarms), NotificationType.Info));
                }
                else
                {
                    AppServices.Navigation.NavigateToAddOrEditAlarm(alarmType);
                }
                break;
            case AlarmTypeEnum.Timer:
                if (_maximumNumberOfTimersReached == true)
                {
                    AppServices.Notification.ShowNotification(new NotificationMessage(FeatureResources.ProductAlarmsAndTimersCreateTimerMaxNumber, NotificationType.Info));
                }
                else
                {
                    AppServices.Navigation.NavigateToAddOrEditAlarm(alarmType);
                }
                break;
            default:
                break;
        }
    }

    private void NavigateToEditAlarm(AlarmViewModel obj)
    {
        // The selected alarm or timer item is placed in the cache; an alarm then opens with its
        // own action type and a timer with Timer.
        AlarmParameterCache.ContentPageTransition(Product.ProductInfo, null, obj.AlarmItem, obj.TimerItem);

        if (obj.AlarmItem != null)
        {
            AppServices.Navigation.NavigateToAddOrEditAlarm(obj.AlarmItem.AlarmAction.AlarmType);
        }
        else if (obj.TimerItem != null)
        {
            AppServices.Navigation.NavigateToAddOrEditAlarm(AlarmTypeEnum.Timer);
        }
    }

    /// <summary>
    /// Returns playlists only when an access token exists and reports it is signed in; any other
    /// path, or a null result, gives an empty list.
    /// </summary>
    private async Task<List<DeezerPlaylist>> GetDeezerPlaylistsAsync()
    {
        if (_deezerApi?.AccessToken != null)
        {
            if (await _deezerApi.AccessToken.IsAuthenticatedAsync())
            {
                var result = await _deezerApi.User.GetPlaylistsAsync();
                return result?.ToList() ?? new List<DeezerPlaylist>();
            }
        }

        return new List<DeezerPlaylist>();
    }

    private async Task<List<AppTidalPlaylist>> GetTidalPlaylistsAsync()
    {
        if (await _tidalIdentity.IsAuthenticatedAsync())
        {
            // The call is made with 0, 10 and true, so only the playlists it returns can supply
            // artwork.
            var tidalPlaylists = await _tidalApi.UserPlaylists.GetAllPlaylistsForUserAsync(0, 10, true);
            // Each playlist is wrapped with the signed-in user's id, or an empty string when that
            // id is null.
            var result = tidalPlaylists?.Items?.Select(x => x.Playlist).Select(playlist => new AppTidalPlaylist(playlist, _tidalIdentity.UserId ?? string.Empty)).ToList();
            return result ?? new List<AppTidalPlaylist>();
        }
        else
        {
            return new List<AppTidalPlaylist>();
        }
    }

    /// <summary>
    /// Maps the four colour icons to favourite image types and Source to FavoriteSpotify; any other
    /// icon, or null, gives null.
    /// </summary>
    private ImageType? Convert(MenuIcons? presetIcon)
    {
        if (presetIcon != null)
        {
            switch (presetIcon)
            {
                case MenuIcons.Purple:
                    return ImageType.FavoritePurple;
                case MenuIcons.Blue:
                    return ImageType.FavoriteBlue;
                case MenuIcons.Green:
                    return ImageType.FavoriteGreen;
                case MenuIcons.Orange:
                    return ImageType.FavoriteOrange;
                case MenuIcons.Source:
                    return ImageType.FavoriteSpotify;
                default:
                    break;
            }
        }
        return null;
    }

    private PresetKey? Convert(string key)
    {
        // Matching ignores case, so "Preset3", "preset3" and "3" all give Preset3; anything else
        // gives null.
        switch (key.ToLower())
        {
            case "preset1":
            case "1":
                return PresetKey.Preset1;
            case "preset2":
            case "2":
                return PresetKey.Preset2;
            case "preset3":
            case "3":
                return PresetKey.Preset3;
            case "preset4":
            case "4":
                return PresetKey.Preset4;
            default:
                break;
        }
        return null;
    }

    /// <summary>
    /// Picks the smallest image at least 64 by 64, falling back to the widest image; e.g. widths
    /// 48, 120 and 300 pick 120.
    /// </summary>
    private string GetImageUrl(NetRadioInfo? radioItem)
    {
        int preferredSize = 64;
        var relevant = radioItem?.GetImages().Where(i => i.Size.Item1 >= preferredSize && i.Size.Item2 >= preferredSize);
        var image = relevant?.FirstOrDefault(i => i.Size.Item1 == relevant.Min(i => i.Size.Item1))
                     ?? radioItem?.GetImages().FirstOrDefault(i => i.Size.Item1 == radioItem.GetImages().Max(j => j.Size.Item1));

        // A null radio item or one with no images gives an empty string.
        return image?.ImageAddress ?? string.Empty;
    }
}
