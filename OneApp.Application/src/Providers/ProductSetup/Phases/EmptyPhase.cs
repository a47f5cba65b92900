/*
 * Gives a phase with no components and no flags of its own, so it only holds what the
 * ProductSetupPhase base constructor sets up from the factory.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Core.Interfaces.ProductSetup;
using OneApp.Logging.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases
{
    public class EmptyPhase : ProductSetupPhase
    {
        public EmptyPhase(ISetupTaskFactory setupTaskFactory) : base(setupTaskFactory)
        {
        }
    }
}
