/*
 * Turns playback, navigation, pointer and legacy remote-control actions into requests on a zone
 * API, a one-way API and an input API, and runs them. Most zone actions go through ExecuteCommand
 * into PerformRequest. That starts the request at once on the injected scheduler and replays its
 * outcome, so callers may subscribe late or ignore the returned observable. Continuous, legacy,
 * pointer, scroll and click actions run as async void methods whose outcome never reaches the
 * caller. A null API leaves its actions doing nothing instead of throwing.
 */
using System;
using System.IO;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Input;
using OneApp.Dratedex.Api.OneWay;
using OneApp.Dratedex.Api.Zone;
using Command = OneApp.Dratedex.Api.Zone.Command;
using OneApp.Dratedex.Api.Zone.Resources.Play;
using OneApp.Dratedex.Api.Zone.Resources.Playqueue;
using OneApp.Dratedex.Models.Playback;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Playback;
using OneApp.Utilities.Extensions;

namespace OneApp.Dratedex.Managers.Playback;

public class CommandManager
{
    /// <summary>
    /// Step size for ScrollUp and ScrollDown, applied as +10 or -10 on the vertical axis.
    /// </summary>
    private const int ScrollUpDownValue = 10;
    private readonly IScheduler _scheduler;
    private readonly OneWayApi _oneWayApi;
    private readonly ZoneApi _zoneApi;
    private readonly InputApi _inputApi;

    /// <summary>
    /// Each API argument is passed through ?., so a null API skips the ThrowIfParameterIsNull call
    /// and its field stays null. The scheduler has no ?., so the call is always made on it.
    /// </summary>
    public CommandManager(ZoneApi zoneApi, OneWayApi oneWayApi, IScheduler scheduler, InputApi inputApi)
    {
        _zoneApi = zoneApi?.ThrowIfParameterIsNull(nameof(zoneApi));
        _scheduler = scheduler.ThrowIfParameterIsNull(nameof(scheduler));
        _oneWayApi = oneWayApi?.ThrowIfParameterIsNull(nameof(oneWayApi));
        _inputApi = inputApi?.ThrowIfParameterIsNull(nameof(inputApi));
    }

    #region Public

    public IObservable<Unit> Resume()
    {
        return ExecuteCommand(Command.Play);
    }

    public IObservable<Unit> Pause()
    {
        return ExecuteCommand(Command.Pause);
    }

    public IObservable<Unit> Forward()
    {
        return ExecuteCommand(Command.Forward);
    }

    public IObservable<Unit> Backward()
    {
        return ExecuteCommand(Command.Backward);
    }

    public IObservable<Unit> Stop()
    {
        return ExecuteCommand(Command.Stop);
    }

    /// <summary>
    /// The returned observable is dropped, but the request still runs, because PerformRequest
    /// connects it before returning.
    /// </summary>
    public void Seek(int position, string playQueueItemId)
    {
        PerformRequest<EmptyBody>(_zoneApi?.PlayQueueGroup
            .GetPlayPointerResource()
            .BuildModifySeekPositionRequest(position, playQueueItemId));
    }

    /// <summary>
    /// The menu, colour-button and cursor-back methods below discard ExecuteCommand's observable;
    /// their requests still start because PerformRequest connects eagerly.
    /// </summary>
    public void Back()
    {
        ExecuteCommand(Command.CursorBack);
    }

    public void Home()
    {
        ExecuteCommand(Command.MenuRoot);
    }

    public void Guide()
    {
        ExecuteCommand(Command.MenuElectronicProgramGuide);
    }

    public void Option()
    {
        ExecuteCommand(Command.MenuOption);
    }

    public void GenericGreen()
    {
        ExecuteCommand(Command.GenericGreen);
    }

    public void GenericYellow()
    {
        ExecuteCommand(Command.GenericYellow);
    }

    public void GenericRed()
    {
        ExecuteCommand(Command.GenericRed);
    }

    public void GenericBlue()
    {
        ExecuteCommand(Command.GenericBlue);
    }

    /// <summary>
    /// Values 1 to 4 map to the matching device button; any other value falls through the switch
    /// and sends nothing.
    /// </summary>
    public void DeviceMyButton(int mybutton, bool continuous)
    {
        switch (mybutton)
        {
            case 1:
                DetermineExecution(Command.DeviceMyButton1, continuous);
                break;
            case 2:
                DetermineExecution(Command.DeviceMyButton2, continuous);
                break;
            case 3:
                DetermineExecution(Command.DeviceMyButton3, continuous);
                break;
            case 4:
                DetermineExecution(Command.DeviceMyButton4, continuous);
                break;
        }
    }

    /// <summary>
    /// A null beforeId returns an empty observable that completes at once without a request. A node
    /// that is not a BnrPlaybackNode, or has no queue item, yields a null request, and
    /// PerformRequest then neither completes nor errors.
    /// </summary>
    public IObservable<Unit> Move(PlaybackNode movedItem, string beforeId)
    {
        var bnrPlaybackNode = movedItem as BnrPlaybackNode;
        if (beforeId == null) return Observable.Empty<Unit>();
        return PerformRequest<PlayQueue>(bnrPlaybackNode?.PlayQueueItem?.BuildMoveRequest(beforeId));
    }

    public IObservable<Unit> Play(string playQueueItemId)
    {
        return PerformRequest<EmptyBody>(_zoneApi?.PlayQueueGroup
            .GetPlayPointerResource()
            .BuildModifyPlayNowIdRequest(playQueueItemId));
    }

    public IObservable<Unit> Delete(PlaybackNode item)
    {
        var bnrPlaybackNode = item as BnrPlaybackNode;
        return PerformRequest<EmptyBody>(bnrPlaybackNode?.PlayQueueItem?.BuildDeleteRequest());
    }

    public IObservable<Unit> ListUp()
    {
        return ExecuteCommand(Command.ListStepUp);
    }

    public IObservable<Unit> ListDown()
    {
        return ExecuteCommand(Command.ListStepDown);
    }

    public IObservable<Unit> ToggleShuffle()
    {
        return ExecuteCommand(Command.ListShuffle);
    }

    public IObservable<Unit> ToggleRepeat()
    {
        return ExecuteCommand(Command.ListRepeat);
    }

    public IObservable<Unit> Wind()
    {
        return ExecuteCommand(Command.Wind);
    }

    public IObservable<Unit> Rewind()
    {
        return ExecuteCommand(Command.Rewind);
    }

    public IObservable<Unit> CursorUp()
    {
        return ExecuteCommand(Command.CursorUp);
    }

    public IObservable<Unit> CursorRight()
    {
        return ExecuteCommand(Command.CursorRight);
    }

    public IObservable<Unit> CursorDown()
    {
        return ExecuteCommand(Command.CursorDown);
    }

    public IObservable<Unit> CursorLeft()
    {
        return ExecuteCommand(Command.CursorLeft);
    }

    public IObservable<Unit> CursorSelect()
    {
        return ExecuteCommand(Command.CursorSelect);
    }

    public void LegacyVolumeUp()
    {
        PerformLegacyCommandExecution(LegacyCommand.VolumeUp);
    }

    public void LegacyVolumeDown()
    {
        PerformLegacyCommandExecution(LegacyCommand.VolumeDown);
    }

    public IObservable<Unit> OneWayJoin()
    {
        return ExecuteCommand(Command.DeviceOneWayJoin);
    }

    /// <summary>
    /// The digit goes unchanged to the zone command API; no range is checked here.
    /// </summary>
    public void Digit(int digit)
    {
        PerformRequest<EmptyBody>(_zoneApi?.CommandsApi.BuildDigitCommandRequest(digit));
    }

    /// <summary>
    /// Deltas are wrapped in a Movement and sent as a pointer-move request; ScrollPointer likewise
    /// sends only a vertical delta, with X fixed at 0.
    /// </summary>
    public void MovePointer(int deltaX, int deltaY)
    {
        PerformPointerMoveCommandExecution(new Movement(deltaX, deltaY));
    }

    public void ScrollUp()
    {
        PerformPointerScrollCommandExecution(new Movement(0, ScrollUpDownValue));
    }

    public void ScrollDown()
    {
        PerformPointerScrollCommandExecution(new Movement(0, -ScrollUpDownValue));
    }

    public void ScrollPointer(int deltaY)
    {
        PerformPointerScrollCommandExecution(new Movement(0, deltaY));
    }

    public void TrackPadClick()
    {
        PerformTrackPadClickCommandExecution();
    }

    #endregion

    #region Private

    /// <summary>
    /// Builds a cold observable around the request, moves subscription onto _scheduler, wraps it in
    /// Replay and calls Connect, so the request runs once whether or not anyone subscribes. Later
    /// subscribers receive the cached completion or error.
    /// </summary>
    private IObservable<Unit> PerformRequest<T>(BnrRequest<T> request) where T : IBnrObject
    {
        IConnectableObservable<Unit> observable = Observable.Create<Unit>(async subscriber =>
        {
            try
            {
                // With a null request (null zone API or missing queue item) the function returns
                // without OnCompleted, so the sequence stays open and silent.
                if (request is null)
                {
                    return;
                }

                var bnrResponse = await request.ExecuteAsync();

                if (subscriber is null)
                {
                    return;
                }

                // An error carried inside the response, rather than thrown, is surfaced as OnError
                // with its BnrException.
                if (bnrResponse?.Error?.BnrException is not null)
                {
                    subscriber.OnError(bnrResponse.Error.BnrException);
                }

                subscriber.OnCompleted();
            }
            catch (Exception bnrException) when (bnrException is IOException or BnrException)
            {
                subscriber?.OnError(bnrException);
            }
        }).SubscribeOn(_scheduler).Replay();

        // Connect subscribes the replay buffer to the source right away, which is what makes
        // fire-and-forget callers such as Back and Seek actually send their requests.
        observable.Connect();

        return observable;
    }

    /// <summary>
    /// Continuous commands take the async void path and report nothing; single commands go through
    /// PerformRequest, whose observable is discarded here.
    /// </summary>
    private void DetermineExecution(Command command, bool continuous)
    {
        if (continuous)
        {
            ExecuteContinuousCommand(command);
        }
        else
        {
            ExecuteCommand(command);
        }
    }

    private IObservable<Unit> ExecuteCommand(Command command)
    {
        return PerformRequest<EmptyBody>(_zoneApi?.CommandsApi.BuildRunCommandRequest(command));
    }

    /// <summary>
    /// Sends the continuous variant of the command; a null zone API makes the request null and
    /// nothing is sent.
    /// </summary>
    private async void ExecuteContinuousCommand(Command command)
    {
        var request = _zoneApi?.CommandsApi.BuildRunCommandContinuousRequest(command);
        if (request is not null)
        {
            await request.ExecuteAsync();
        }
    }

    /// <summary>
    /// Each legacy press is followed by a Release command, sent only after the first request's
    /// ExecuteAsync finishes, so the two go out in that order.
    /// </summary>
    private async void PerformLegacyCommandExecution(LegacyCommand legacyCommand)
    {
        if (_oneWayApi is null)
        {
            return;
        }
        await _oneWayApi.BuildLegacyCommandRequest(legacyCommand).ExecuteAsync();
        await _oneWayApi.BuildLegacyCommandRequest(LegacyCommand.Release).ExecuteAsync();
    }

    /// <summary>
    /// The pointer, click and scroll helpers return early when the input API is null; otherwise
    /// each awaits a single request and ignores its response.
    /// </summary>
    private async void PerformPointerMoveCommandExecution(Movement movement)
    {
        if (_inputApi is null)
        {
            return;
        }

        await _inputApi.BuildPointerMovedRequest(movement).ExecuteAsync();
    }

    private async void PerformTrackPadClickCommandExecution()
    {
        if (_inputApi is null)
        {
            return;
        }

        await _inputApi.BuildTrackPadClickRequest().ExecuteAsync();
    }
    private async void PerformPointerScrollCommandExecution(Movement movement)
    {
        if (_inputApi is null)
        {
            return;
        }

        await _inputApi.BuildScrollRequest(movement).ExecuteAsync();
    }

    #endregion
}
