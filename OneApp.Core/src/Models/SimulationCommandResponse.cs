/*
 * Abstract base for simulation command responses, constructible only by derived types.
 */
namespace OneApp.Core.Models
{
    public abstract class SimulationCommandResponse
    {
        protected SimulationCommandResponse()
        {
        }
    }
}
