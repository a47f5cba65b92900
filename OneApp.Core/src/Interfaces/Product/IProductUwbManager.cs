/*
 * Exposes ultra-wideband readings and setup. Distance, direction and horizontal angle are settable
 * properties, each with a change event. The pairing calls pass a byte array and a mobile
 * identifier to start a session and stop it by identifier or by numeric session id. The setup
 * getters return nullable bools so an unknown state can be told apart from false. Every async call
 * accepts an optional cancellation token.
 */
using System.Numerics;
using OneApp.Core.Models.Product.Uwb;

namespace OneApp.Core.Interfaces.Product
{
    public interface IProductUwbManager
    {
        // Values
        event EventHandler<UwbValueChangedEventArgs<float>> DistanceChanged;

        event EventHandler<UwbValueChangedEventArgs<Vector3>> DirectionChanged;

        event EventHandler<UwbValueChangedEventArgs<float>> HorizontalAngleChanged;

        /// <summary>
        /// Interface properties with get and set carry no storage; each implementer supplies its
        /// own backing.
        /// </summary>
        public float Distance
        {
            get; set;
        }

        public Vector3 Direction
        {
            get; set;
        }

        public float HorizontalAngle
        {
            get; set;
        }

        // Pairing
        Task<byte[]> GetConfigDataAsync(CancellationToken cancellationToken = default);

        Task<bool> StartPairingToProductAsync(byte[] data, string mobileIdentifier, CancellationToken cancellationToken = default);

        Task<bool> StopPairingToProductAsync(string mobileIdentifier, CancellationToken cancellationToken = default);

        /// <summary>
        /// An overload that stops by uint session id instead of by mobile identifier.
        /// </summary>
        Task<bool> StopPairingToProductAsync(uint sessionId, CancellationToken cancellationToken = default);

        Task DeleteAllSessionsAsync(CancellationToken cancellationToken = default);

        // Setup
        Task<bool?> IsUwbAvailableAsync(CancellationToken cancellationToken = default);

        Task<bool?> GetUwbEnabledAsync(CancellationToken cancellationToken = default);

        Task<bool> SetUwbEnabledAsync(bool enabled, CancellationToken cancellationToken = default);

        Task<bool?> GetProximityPairingEnabledAsync(CancellationToken cancellationToken = default);

        Task<bool> SetProximityPairingEnabledAsync(bool enabled, CancellationToken cancellationToken = default);
    }
}
