/*
 * Controls a motorised TV stand: angle moves, step and continuous moves, stops, and stored
 * positions and end stops. Each method sends one request through MozartRequestExecutor and turns
 * the response into a bool, a value or null, so callers never see the raw response. Every movement
 * goes through the same stand-movement call, and only the body and the slow flag differ.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Logging;

namespace OneApp.Mozart.Api.ListeningPosition;

internal class MozartTvStandApi
{
    /// <summary>
    /// This static logger is shared by all instances and is used only by the three movement
    /// methods.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(MozartTvStandApi));

    private readonly MozartRequestExecutor _executor;

    internal MozartTvStandApi(MozartRequestExecutor executor)
    {
        _executor = executor;
    }

    public async Task<(bool gotStand, MozartStandInfo? Stand)> GetStandInformationAsync()
    {
        var standInfoResponse = await _executor.Execute<MozartStandInfo?>(api => api.GetStandInfoAsync()).ConfigureAwait(false);
        // A successful response returns Result even when it is null, so gotStand, not Stand, tells
        // success apart from failure.
        return standInfoResponse.IsSuccessful ? (true, standInfoResponse.Result) : (false, null);
    }

    /// <summary>
    /// Gets the current status of the stand
    /// </summary>
    public async Task<MozartStandStatus?> GetAngleAsync()
    {
        var response = await _executor.Execute(api => api.GetStandStatusAsync()).ConfigureAwait(false);
        // Failure and a null Result both come back as null, and the caller cannot tell them apart.
        return response.IsSuccessful ? response.Result : null;
    }

    /// <summary>
    /// Sets the angle of the stand
    /// </summary>
    /// <param name="angle">The angle to set [0, 20]</param>
    public async Task<bool> SetAngleAsync(float angle)
    {
        // Only an exact 0 is replaced: SetAngleAsync(0) sends 0.1, while 0.05 or a negative value
        // is sent unchanged.
        if (angle == 0) // '0' might be interpreted as not set.
            angle = 0.1f;

        var standMovement = new MozartStandMovement { Angle = angle };

        _logger.Info("Calling /api/v1/stand/move? with angle:" + angle);
        // Angle moves always pass false as the slow flag. StopAsync passes true.
        var response = await _executor.Execute(api => api.SetStandMovementAsync(false, standMovement)).ConfigureAwait(false);
        return response.IsSuccessful;
    }

    /// <summary>
    /// Starts or stops a continuous movement of the stand
    /// </summary>
    /// <param name="clockWise">Move up or down?, clockwise: true or false?</param>
    /// <param name="continuos">[optional] Stop movement, or keep moving?</param>
    /// <param name="slow">[optional] Move slow or fast?</param>
    /// <param name="ignoreEndStops">[optional] Can this command move the stand beyond end stops?</param>
    public async Task<bool> MoveAsync(bool clockWise, bool continuos, bool slow = true, bool ignoreEndStops = true)
    {
        // Angle is null, so the motion field drives the move. clockWise and continuos choose it:
        // true,true gives ContinuousCW; true,false gives StepCW; false,true gives ContinuousCCW;
        // false,false gives StepCCW.
        var standMovement = new MozartStandMovement
        {
            IgnoreEndstop = ignoreEndStops,
            Angle = null,
            StandMotion = clockWise ?
                                continuos ? MozartStandMovementStandMotion.ContinuousCW : MozartStandMovementStandMotion.StepCW :
                                continuos ? MozartStandMovementStandMotion.ContinuousCCW : MozartStandMovementStandMotion.StepCCW
        };

        // The log records slow and clockWise only, not continuos or ignoreEndStops.
        _logger.Info("Calling /api/v1/stand/move? with Start movement slow:" + slow + ", clockwise:" + clockWise);
        var response = await _executor.Execute(api => api.SetStandMovementAsync(slow, standMovement)).ConfigureAwait(false);
        return response.IsSuccessful;
    }

    /// <summary>
    /// Stops movement
    /// </summary>
    public async Task<bool> StopAsync()
    {
        // IgnoreEndstop is left unset here, unlike in MoveAsync.
        var standMovement = new MozartStandMovement
        {
            Angle = null,
            StandMotion = MozartStandMovementStandMotion.Stop
        };

        _logger.Info("Calling /api/v1/stand/move? with Stop movement");
        var response = await _executor.Execute(api => api.SetStandMovementAsync(true, standMovement)).ConfigureAwait(false);
        return response.IsSuccessful;
    }

    /// <summary>
    /// Gets a list of all stored positions
    /// </summary>
    /// <returns>List of stored positions</returns>
    public async Task<ICollection<MozartStandNamedPosition>> GetPositionsAsync()
    {
        var response = await _executor.Execute(api => api.GetPositionListAsync()).ConfigureAwait(false);
        // A null response or a failed one returns null, not an empty collection. Otherwise
        // Result.Items is returned as received.
        return response is not null && response.IsSuccessful ? response.Result.Items : null;
    }

    public async Task<bool> CreatePositionAsync(MozartStandNamedPosition position)
    {
        var response = await _executor.Execute(api => api.AddPositionAsync(position)).ConfigureAwait(false);
        return response.IsSuccessful;
    }

    public async Task<bool> UpdatePositionAsync(MozartStandNamedPosition position)
    {
        // position.Id selects the entry and the same object is sent as the body. The flag is
        // always false.
        var response = await _executor.Execute(api => api.ModifyPositionAsync(position.Id, false, position)).ConfigureAwait(false);
        return response.IsSuccessful;
    }

    public async Task<ICollection<MozartStandEndstop>> GetEndStopsAsync()
    {
        var response = await _executor.Execute(api => api.GetStandEndstopListAsync()).ConfigureAwait(false);
        return response is not null && response.IsSuccessful ? response.Result.Items : null;
    }

    public async Task<bool> AddEndstopAsync(MozartStandEndstop endstop)
    {
        var response = await _executor.Execute(api => api.AddEndstopAsync(endstop)).ConfigureAwait(false);
        return response.IsSuccessful;
    }

    public async Task<bool> ModifyEndstopAsync(MozartStandEndstop endstop)
    {
        // endstop.Id selects the entry and the whole endstop is the body.
        var response = await _executor.Execute(api => api.ModifyEndstopAsync(endstop.Id, endstop)).ConfigureAwait(false);
        return response.IsSuccessful;
    }

    public async Task<MozartStandInfo?> GetStandInfoAsync()
    {
        // This makes the same request as GetStandInformationAsync, but returns failure as null and
        // drops the success flag.
        var response = await _executor.Execute(api => api.GetStandInfoAsync()).ConfigureAwait(false);
        return response.IsSuccessful ? response.Result : null;
    }

    public async Task<bool> SetStandTypeAsync(MozartStandTypeStandType type)
    {
        // The enum value is wrapped in a MozartStandType body.
        var standType = new MozartStandType { StandType = type };
        var response = await _executor.Execute(api => api.SetStandTypeAsync(standType)).ConfigureAwait(false);
        return response.IsSuccessful;
    }

}
