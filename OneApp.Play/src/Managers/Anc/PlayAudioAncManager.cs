/*
 * Controls noise cancelling, transparency and proximity sensors on a Play product by writing
 * playback commands to its audio control property, and tracks the resulting mode through a state
 * machine with timeouts. OnLoad subscribes to audio-control changes and builds the machine from
 * the current value; InitAsync feeds the awaited value into it; CleanUp removes both
 * subscriptions. Device updates and the local setters both fire triggers into the machine. Only
 * when the machine reports a stable state are AncEnabled, CanDisableAnc and
 * TransparencyModeEnabled recomputed and AncTransparencyChanged raised.
 */
using System;
using System.Threading.Tasks;
using OneApp.Core.Events;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Audio;
using OneApp.Core.Models.Lazy;
using OneApp.Logging;
using OneApp.Play.Models;
using OneApp.SharedPortableAudio.Managers;
using OneApp.Utilities.Statemachines;
using OneApp.Utilities.Statemachines.Anc;

namespace OneApp.Play.Managers.Anc;

public class PlayAudioAncManager : PortableAudioProductManagerBase, IPortableAudioANCManager
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("PlayAudioAncManager");
    public event EventHandler AncTransparencyChanged;

#pragma warning disable SA1011 // False positive in ValueTask<>?
    /// <summary>
    /// Falls back to a new empty block when the product or property is missing, so callers get a
    /// block instead of null despite the nullable type.
    /// </summary>
    public LazyResultBlock<AudioControl>? AudioControlResult => PlayProduct?.AudioControlProperty?.Value ?? new LazyResultBlock<AudioControl>();
    /// <summary>
    /// Projects the proximity flag from the audio-control value task, passing a null task when the
    /// product or property is absent.
    /// </summary>
    public LazyResultBlock<bool>? ProximitySensorsEnabled => LazyResultBlock<bool>.FromTaskWithNullHandling(PlayProduct?.AudioControlProperty?.Value.ValueTask, audioControl => audioControl.ProximitySensorsEnabled);
#pragma warning restore SA1011
    private PlayPortableAudioProduct? PlayProduct => PortableProduct as PlayPortableAudioProduct;
    public bool AncEnabled { get; private set; }
    public bool TransparencyModeEnabled { get; private set; }
    public bool CanDisableAnc { get; private set; }

    /// <summary>
    /// Null until OnLoad runs. Triggers fired before then are dropped by the null checks and
    /// null-conditional calls.
    /// </summary>
    private StateMachineWithTimeout<AncState, AncStateTrigger>? _ancStateMachine;

    public async Task SetAncEnabledAsync(bool isEnabled)
    {
        var audioControlProperty = PlayProduct?.AudioControlProperty;
        if (audioControlProperty is null)
        {
            return;
        }

        // Send ANC On/Off Command
        var ancCommand = isEnabled ? PlaybackCommand.EnableAnc : PlaybackCommand.DisableAnc;
        _logger.Info("Setting ANC to " + (isEnabled ? "on" : "off"));

        // Copying the field to a local means the null check and the fire use the same instance.
        var stateMachine = _ancStateMachine;
        if (stateMachine is not null)
        {
            // The ANC trigger is awaited before the command is written, unlike the transparency
            // setter, which fires and forgets.
            await stateMachine.StableGuardedFireAsync(AncToTrigger(isEnabled));
        }

        await audioControlProperty.WriteAsync((ancCommand, 0));
    }

    public Task SetTransparencyModeAsync(TransparencyMode mode)
    {
        var audioControlProperty = PlayProduct?.AudioControlProperty;
        if (audioControlProperty is null)
        {
            return Task.FromResult(false);
        }

        var playbackCommand = ConvertTransparencyModeToPlaybackCommand(mode);
        _logger.Info("Setting transparency level to " + playbackCommand);

        return audioControlProperty.WriteAsync((playbackCommand, 0));
    }

    public Task SetTransparencyModeAsync(bool isEnabled)
    {
        var audioControlProperty = PlayProduct?.AudioControlProperty;
        if (audioControlProperty is null)
        {
            return Task.FromResult(false);
        }

        var playbackCommand = isEnabled ? PlaybackCommand.EnableTransparencyMode : PlaybackCommand.DisableTransparencyMode;
        _logger.Info("Setting transparency level to " + playbackCommand);

        // Fires the trigger without awaiting it, so the write is not held up by the state machine.
        _ = _ancStateMachine?.StableGuardedFireAsync(TransparencyToTrigger(isEnabled));
        return audioControlProperty.WriteAsync((playbackCommand, 0));
    }

    public async Task SetProximitySensorsEnabledAsync(bool isEnabled)
    {
        var audioControlProperty = PlayProduct?.AudioControlProperty;
        if (audioControlProperty is null)
        {
            return;
        }

        // Proximity changes are written directly with no state-machine trigger, so they leave the
        // ANC flags untouched.
        PlaybackCommand playbackCommand = isEnabled ? PlaybackCommand.EnableProximitySensors : PlaybackCommand.DisableProximitySensors;
        await audioControlProperty.WriteAsync((playbackCommand, 0));
    }

    protected override void OnLoad()
    {
        var audioControlProperty = PlayProduct?.AudioControlProperty;
        // Normal is the start state when there is no property or no value yet.
        var initialState = AncState.Normal;
        if (audioControlProperty is not null)
        {
            audioControlProperty.ValueChanged += OnAudioControlChanged;

            var value = audioControlProperty.Value.GetValue();
            if (value is not null)
            {
                initialState = AncOrTransparencyLevelsConverter.ConvertAncOrTransparencyLevelToAncState(value.CurrentAncOrTransparencyLevel);
            }
        }

        // Created after the subscription above, so a change arriving in between finds a null
        // machine and is ignored.
        _ancStateMachine = StateMachineFactory.CreateAncStateMachine(initialState);
        _ancStateMachine.OnStateStable += AncStateMachine_OnStateStable;
    }

    protected override void CleanUp()
    {
        if (PlayProduct?.AudioControlProperty is not null)
        {
            PlayProduct.AudioControlProperty.ValueChanged -= OnAudioControlChanged;
        }

        if (_ancStateMachine is not null)
        {
            _ancStateMachine.OnStateStable -= AncStateMachine_OnStateStable;
        }
    }

    protected override async Task InitAsync()
    {
        if (PlayProduct?.AudioControl is not null)
        {
            var audioControlResult = await PlayProduct.AudioControl.ValueTask;
            if (audioControlResult is not null)
            {
                // Routes the fetched value through the same handler as live updates, so the
                // machine gets a trigger for it.
                OnAudioControlChanged(this, audioControlResult.Value);
            }
        }
    }

    private void OnAudioControlChanged(object? sender, AudioControl e)
    {
        _logger.Debug(() => "AudioControlChanged");
        // If e is null, the converter receives a null level and picks the trigger for that case.
        AncStateTrigger ancTrigger = AncOrTransparencyLevelsConverter.ConvertAncOrTransparencyLevelToAncTrigger(e?.CurrentAncOrTransparencyLevel);
        _ = _ancStateMachine?.StableGuardedFireAsync(ancTrigger);
    }

    private void AncStateMachine_OnStateStable(object? sender, StateChangedEventArgs<AncState> e)
    {
        _logger.Debug(() => "AncStateMachineChanged");
        if (_ancStateMachine is not null)
        {
            _logger.Debug(() => "With success");
            // Off clears AncEnabled. Transparency mode counts as ANC enabled but clears
            // CanDisableAnc. E.g. a Normal state gives ANC enabled, can disable, and no
            // transparency.
            AncEnabled = !(_ancStateMachine.State == AncState.Off);
            CanDisableAnc = !(_ancStateMachine.State == AncState.TransparencyMode);
            TransparencyModeEnabled = _ancStateMachine.State == AncState.TransparencyMode;
            AncTransparencyChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    private AncStateTrigger AncToTrigger(bool enable) => enable ? AncStateTrigger.Normal : AncStateTrigger.NoAnc;
    private AncStateTrigger TransparencyToTrigger(bool enable) => enable ? AncStateTrigger.EnterTransparencyMode : AncStateTrigger.TransparencyToNomalAnc;

    /// <summary>
    /// Null or unlisted modes map to disabling transparency instead of throwing.
    /// </summary>
    private PlaybackCommand ConvertTransparencyModeToPlaybackCommand(TransparencyMode? transparencyMode) => transparencyMode switch
    {
        TransparencyMode.Full => PlaybackCommand.SetFullTransparencyMode,
        TransparencyMode.Voice => PlaybackCommand.SetTransparencyVoice,
        TransparencyMode.Custom => PlaybackCommand.SetTransparencyCustom,
        _ => PlaybackCommand.DisableTransparencyMode,
    };
}
