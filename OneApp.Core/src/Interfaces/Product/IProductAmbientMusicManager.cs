/*
 * Declares repeat toggling and left, right and stereo test playback requests.
 */
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Product;

public interface IProductAmbientMusicManager
{
    Task ToggleUriRepeatAsync(bool repeat);
    /// <summary>
    /// A null volume leaves the choice of level to the implementation.
    /// </summary>
    Task<bool> StartLeftTestAsync(int? volume = null);
    Task<bool> StartRightTestAsync(int? volume = null);
    Task<bool> StartStereoDemoMusicAsync();
}
