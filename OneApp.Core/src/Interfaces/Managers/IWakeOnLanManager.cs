/*
 * Declares one async call to wake a given product.
 */
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Managers
{
    public interface IWakeOnLanManager
    {
        Task WakeUpProductAsync(IProduct product);
    }
}
