/*
 * Declares async starts for a continuous volume change up or down, and a synchronous stop that
 * takes no arguments.
 */
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Managers
{
    public interface IContinuousCommandManager
    {
        Task StartVolumeUpAsync();
        Task StartVolumeDownAsync();
        void StopCurrentOperation();
    }
}
