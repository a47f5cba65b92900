/*
 * Contract for an async check of whether the earbuds are in the case.
 */
using System.Threading.Tasks;

namespace OneApp.Syrotec.Managers.Location
{
    public interface ISyrotecEarbudPlacementManager
    {
        public Task<bool> GetAreEarbudsInCaseStateAsync();
    }
}
