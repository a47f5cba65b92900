/*
 * Exposes the Xbox status as a property, a getter and a change event, plus three start calls for
 * pairing, connection and disconnection.
 */
using OneApp.Core.Models.Product.Xbox;

namespace OneApp.Core.Interfaces.Product
{
    public interface IProductXboxManager
    {
        event EventHandler<XboxStatus> XboxStatusChanged;

        XboxStatus XboxStatus { get; }

        bool IsXboxSupported { get; }

        Task<XboxStatus> GetXboxStatusAsync();

        Task<bool> StartXboxPairingAsync();

        Task<bool> StartXboxConnectionAsync();

        Task<bool> StartXboxDisconnectionAsync();
    }
}
