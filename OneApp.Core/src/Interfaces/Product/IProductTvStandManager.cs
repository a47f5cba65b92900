/*
 * Controls a motorized TV stand. It sets or reads angles as floats, moves or stops the stand, and
 * manages stored positions, the standby position, calibration, end stops and the stand type.
 * AngleChanged pushes new angles to subscribers.
 */
using OneApp.Core.Models.Product.TVStand;

namespace OneApp.Core.Interfaces.Product
{
    public interface IProductTvStandManager
    {
        event EventHandler<StandAngles> AngleChanged;

        Task<StandInfo> GetStandInfoAsync();

        Task<StandAngles> GetAngleAsync();

        Task<bool> SetAngleAsync(float angle);

        /// <summary>
        /// The three bools choose direction, continuous movement and speed; end stops are ignored
        /// unless false is passed.
        /// </summary>
        Task<bool> MoveAsync(bool clockWise, bool continous, bool slow, bool ignoreEndStops = true);

        Task<bool> StopAsync();

        Task<IEnumerable<StandPosition>> GetPositionsAsync();

        Task<bool> CreatePositionAsync(StandPosition position);

        Task<bool> UpdatePositionAsync(StandPosition position);

        /// <summary>
        /// Returns null when no standby position can be reported.
        /// </summary>
        Task<float?> GetStandbyPositionAsync();

        Task<bool> SetStandbyPositionAsync(float angle);

        Task<bool> SetCalibratedAnglesAsync(float leftAngle, float rightAngle);

        Task<StandEndStops> GetEndStopsAsync();

        Task<bool> StandConnectedAsync();

        Task<string> StandApplicationVersionAsync();

        Task<bool> SetStandTypeAsync(StandType standType);

        Task<bool> IsStandCalibratedAsync(bool useCachedValue = false);

        /// <summary>
        /// Returns the available stands with a nullable int alongside them.
        /// </summary>
        Task<(List<StandItem>, int?)> GetStandSetupAsync();

        Task<bool> SetSelectedStandAsync(int id);
    }
}
