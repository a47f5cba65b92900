/*
 * Controls one speaker of a speaker group: its beam direction, its left or right stereo placement,
 * and its distance and level sliders. OnLoadAsync reads the product, group and group item from the
 * manager, finds the lead or follower speaker, and fills the sliders from its ranges and current
 * values. It then subscribes to manager events, which OnUnload removes again. Slider changes are
 * routed through throttling executors before the manager's async setters are called. Failed
 * direction changes raise an in-app notification, a failed placement change rolls back, and
 * distance or level failures are only logged.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using OneApp.Dratedex.Api.Zone.Resources.Sound;
using OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerGroup;
using OneApp.Dratedex.Interfaces.Managers;
using OneApp.Dratedex.Models.Zaldelio;
using OneApp.Controls.ViewModels.Sliders;
using OneApp.Core;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.Messaging;
using OneApp.Helpers;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Timers;

namespace OneApp.PageModels.ZaldeLio;

public class BeamControlViewModel : ViewModelBase
{
    /// <summary>
    /// Passed as the cooldown to both throttling executors.
    /// </summary>
    private const int ModifyingCooldownDurationInMs = 1500;
    private const double StepRangeDefault = 0.5;

    private static readonly ILogger _logger = LoggerFactory.CreateLogger("BeamControlViewModel");

    private readonly IZaldeLioManager _zaldeLioManager;
    private readonly INotificationManager _notificationManager;
    private readonly ThrottlingExecutor<double> _distanceExecutor;
    private readonly ThrottlingExecutor<double> _levelExecutor;

    private ZaldeLioType _zaldeLioType;
    private ZaldeLioDirection _zaldeLioDirection;
    private Role _selectedRole;
    private string? _zaldeLioRoleTitleText;
    private string? _placementValue;
    private bool _isLeadSpeaker;
    private bool _isChangingDirections;
    
    /// <summary>
    /// These four fields are null until OnLoadAsync runs. Every setter path passes _speaker and the
    /// group fields to the manager as they stand.
    /// </summary>
    private IProduct _product;
    private SpeakerGroupItem _currentSpeakerGroupItem;
    private SpeakerGroup _currentSpeakerGroup;
    private Speaker _speaker;

    public BeamControlViewModel(
        IZaldeLioManager zaldeLioManager, 
        INotificationManager notificationManager,
        bool isLeadSpeaker)
    {
        SetIsLeaderSpeaker(isLeadSpeaker);
        
        _zaldeLioManager = zaldeLioManager.ThrowIfParameterIsNull(nameof(zaldeLioManager));
        _notificationManager = notificationManager.ThrowIfParameterIsNull(nameof(notificationManager));
        // Each executor forwards the values it releases to the matching async-void setter below.
        _distanceExecutor = new ThrottlingExecutor<double>(_ => PeriodicallyDistanceChanged(_), 
            ModifyingCooldownDurationInMs);
        _levelExecutor = new ThrottlingExecutor<double>(_ => PeriodicallyLevelChanged(_), 
            ModifyingCooldownDurationInMs);
        
        UserSelectedBeamCommand = new RelayCommand<ZaldeLioDirection>(UserSelectedBeam);
        ChangePlacementCommand = new RelayCommand(ChangePlacement);
        // Placeholder range 0 to 100 starting at 0. OnLoadAsync replaces the bounds and value when
        // a speaker is found.
        DistanceSlider = new FloatingSliderViewModel(FeatureResources.GeneralDistance, 0, 100, 0)
        {
            ValueChangedCommand = new Command<int>(OnDistanceChanged)
        };
        LevelSlider = new FloatingSliderViewModel(FeatureResources.GeneralLevel, 0, 100, 0)
        {
            ValueChangedCommand = new Command<int>(OnLevelChanged)
        };
    }
    
    public RelayCommand<ZaldeLioDirection> UserSelectedBeamCommand { get; }
    public RelayCommand ChangePlacementCommand { get; }
    
    public ZaldeLioType ZaldeLioType
    {
        get => _zaldeLioType;
        set => Set(ref _zaldeLioType, value);
    }
    
    public ZaldeLioDirection ZaldeLioDirection
    {
        get => _zaldeLioDirection;
        set => Set(ref _zaldeLioDirection, value);
    }
    
    public string ZaldeLioRoleTitleText
    {
        get
        {
            // A null or empty title gives a single space, so the binding always receives non-empty
            // text.
            return string.IsNullOrEmpty(_zaldeLioRoleTitleText) ? " " : _zaldeLioRoleTitleText;
        }
        set => Set(ref _zaldeLioRoleTitleText, value);
    }

    public string? PlacementValue
    {
        get => _placementValue;
        set => Set(ref _placementValue, value);
    }
    
    public FloatingSliderViewModel DistanceSlider { get; }
    public FloatingSliderViewModel LevelSlider { get; }

    public bool IsLeadSpeaker
    {
        get => _isLeadSpeaker;
        set => Set(ref _isLeadSpeaker, value);
    }
    
    public bool IsChangingDirections
    {
        get => _isChangingDirections;
        private set => Set(ref _isChangingDirections, value);
    }

    public void SetIsLeaderSpeaker(bool isLeadSpeaker)
    {
        IsLeadSpeaker = isLeadSpeaker;
        // The title is chosen from the backing field, which the IsLeadSpeaker setter has just
        // updated.
        ZaldeLioRoleTitleText = _isLeadSpeaker ? FeatureResources.GeneralPrimary : FeatureResources.GeneralSecondary;
    }

    // ReSharper disable once UnusedMethodReturnValue.Global - Presenter convention
    public Task OnLoadAsync()
    {
        // This throws ArgumentNullException if the manager lacks the item, group or product. The
        // method is not async, so the exception reaches the caller directly rather than through
        // the returned task.
        RetrieveDemandedInformation();
        
        ZaldeLioType = ZaldeLioTypePicker.PickZaldeLioType(_product);
        // These role strings select the lead or follower speaker within the current group.
        var roleType = _isLeadSpeaker ? "MASTER_SPEAKER" : "SLAVE_SPEAKER"; 
        _speaker = _zaldeLioManager.GetSpeaker(_currentSpeakerGroup, roleType);

        if (_speaker is not null)
        {
            ZaldeLioDirection = _zaldeLioManager.GetSpeakerDirection(_product, _speaker);

            _selectedRole = _speaker.Role;
            PlacementValue = _zaldeLioManager.GetStereoPlacementText(_selectedRole);

            var distanceRange = _speaker.DistanceRanges.FirstOrDefault();
            // The range bounds and current values are cast to int, which truncates. For example, a
            // max of 7.9 becomes 7, and a current value of 3.6 shows as "3 m".
            DistanceSlider.MaxValue = (int) distanceRange.Max;
            DistanceSlider.MinValue = (int) distanceRange.Min;
            DistanceSlider.SetValueFunc = value => $"{value} m";
            DistanceSlider.Value = (int) _speaker.ConvertedDistance.Value;

            var levelRange = _speaker.LevelRanges.FirstOrDefault();
            LevelSlider.MaxValue = (int) levelRange.Max;
            LevelSlider.MinValue = (int) levelRange.Min;
            LevelSlider.SetValueFunc = value => $"{value} dB";
            LevelSlider.Value = (int) _speaker.ConvertedLevel.Value;
        }
        else
        {
            _logger.Warn("No speaker found");
        }
        
        // Subscriptions are added whether or not a speaker was found. A second OnLoadAsync without
        // OnUnload in between adds the handlers twice.
        _zaldeLioManager.SpeakerDirectionChanged += OnSpeakerDirectionChanged;
        _zaldeLioManager.IsChangingDirectionStateChanged += OnIsChangingDirectionStateChanged;

        return Task.FromResult(true);
    }

    public void OnUnload()
    {
        _zaldeLioManager.SpeakerDirectionChanged -= OnSpeakerDirectionChanged;
        _zaldeLioManager.IsChangingDirectionStateChanged -= OnIsChangingDirectionStateChanged;
    }

    private void OnIsChangingDirectionStateChanged(object? sender, ChangingDirectionStateEventArgs direction)
    {
        // The updated group replaces the one loaded in OnLoadAsync, so later direction changes use
        // it.
        _currentSpeakerGroup = direction.UpdatedSpeakerGroup;
        IsChangingDirections = direction.IsChanging;
    }

    private void OnSpeakerDirectionChanged(object? sender, DirectionChangedEventArgs direction)
    {
        // A single event carries both directions, and each instance picks its own side.
        ZaldeLioDirection = _isLeadSpeaker ? direction.LeadSpeakerDirection : direction.FollowerSpeakerDirection;
    }

    private void RetrieveDemandedInformation()
    {
        if (_zaldeLioManager.SpeakerGroupItem is null)
        {
            // Checks run in the order item, group, product, and the first missing one throws. All
            // three fields are assigned only after every check passes.
            throw new ArgumentNullException(nameof(_zaldeLioManager.SpeakerGroupItem), "Needed for this view");
        }

        if (_zaldeLioManager.SelectedSpeakerGroup is null)
        {
            throw new ArgumentNullException(nameof(_zaldeLioManager.SelectedSpeakerGroup), "Needed for this view");
        }

        if (_zaldeLioManager.Product is null)
        {
            throw new ArgumentNullException(nameof(_zaldeLioManager.Product), "Needed for this view");
        }

        _currentSpeakerGroupItem = _zaldeLioManager.SpeakerGroupItem;
        _currentSpeakerGroup = _zaldeLioManager.SelectedSpeakerGroup;
        _product = _zaldeLioManager.Product;
    }

    /// <summary>
    /// async void is required for the command; a failure in ChangeBeamAsync is caught here.
    /// </summary>
    private async void UserSelectedBeam(ZaldeLioDirection zaldeLioDirection)
    {
        try
        {
            await ChangeBeamAsync(zaldeLioDirection);
        }
        catch (Exception e)
        {
            _logger.Warn($"Failed setting direction with {e}");
            var notification = new NotificationMessage(FeatureResources.ZaldeLioFailedToEditConfigurations,
                NotificationType.InAppMessage, CooldownDuration.Short);
            _notificationManager.ShowNotification(notification);
        }
    }

    private async Task ChangeBeamAsync(ZaldeLioDirection direction)
    {
        // A false result from the manager is reported the same way as an exception caught in
        // UserSelectedBeam.
        var isSuccess =
            await _zaldeLioManager.SetSpeakerDirectionAsync(_product,
                _currentSpeakerGroup,
                _currentSpeakerGroupItem,
                _speaker,
                direction);

        if (!isSuccess)
        {
            _logger.Warn("Failed setting direction");
            var notification = new NotificationMessage(FeatureResources.ZaldeLioFailedToEditConfigurations,
                NotificationType.InAppMessage, CooldownDuration.Short);
            _notificationManager.ShowNotification(notification);
        }
    }

    private async void ChangePlacement()
    {
        try
        {
            var previousRole = _selectedRole;
            // This toggles the placement. RightFront becomes LeftFront, and any other role,
            // including LeftFront, becomes RightFront.
            _selectedRole = _selectedRole == Role.RightFront ? Role.LeftFront : Role.RightFront;
            // The text is updated before the device call, so the UI shows the new placement right
            // away.
            PlacementValue = _zaldeLioManager.GetStereoPlacementText(_selectedRole);

            var isSuccess = await _zaldeLioManager.SetSpeakerPlacementAsync(_speaker, _selectedRole);
            if (!isSuccess)
            {
                // When the manager reports false, the role and text return to their previous
                // values. An exception is only logged.
                _selectedRole = previousRole;
                PlacementValue = _zaldeLioManager.GetStereoPlacementText(_selectedRole);
            }
        }
        catch (Exception e)
        {
            _logger.Warn($"Failed setting {nameof(PlacementValue)}  with {e}");
        }
    }

    /// <summary>
    /// Runs as async void because the executor's callback returns nothing, so every error must be
    /// caught here.
    /// </summary>
    private async void PeriodicallyDistanceChanged(double distance)
    {
        try
        {
            var isSuccess = await _zaldeLioManager.SetDistanceAsync(_speaker, distance);
            if (!isSuccess)
            {
                _logger.Warn("Failed setting distance");
            }
        }
        catch (Exception e)
        {
            _logger.Warn($"Failed setting {nameof(distance)} with {e}");
        }
    }

    private async void PeriodicallyLevelChanged(double level)
    {
        try
        {
            var isSuccess = await _zaldeLioManager.SetLevelAsync(_speaker, level);
            if (!isSuccess)
            {
                _logger.Warn("Failed setting level");
            }
        }
        catch (Exception e)
        {
            _logger.Warn($"Failed setting {nameof(level)}  with {e}");
        }
    }

    private void OnLevelChanged(int level)
    {
        // The int from the slider widens to double for the executor. The device only receives the
        // values the executor passes on.
        _levelExecutor.ChangeValue(level);
    }

    private void OnDistanceChanged(int distance)
    {
        _distanceExecutor.ChangeValue(distance);
    }
}
