/*
 * Base for each phase here. It stores the task factory, owns the ordered component list that
 * subclass constructors fill, and exposes that same list as the phase's entities.
 */
using System;
using System.Collections.Generic;
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Core.Interfaces.Setup;

namespace OneApp.Application.Providers.ProductSetup.Phases
{
    public class ProductSetupPhase : IProductSetupPhase
    {
        /// <summary>
        /// Subclasses get these as TimeSpans: 1000 ms becomes a one-second MinimumLoadTime and 350
        /// ms becomes NavigationTransitionTime.
        /// </summary>
        private const int MinimumLoadTimeMS = 1000;
        private const int NavigationTransitionTimeMS = 350;
        protected ISetupTaskFactory SetupTaskFactory { get; }
        protected TimeSpan MinimumLoadTime { get; } = TimeSpan.FromMilliseconds(MinimumLoadTimeMS);
        protected TimeSpan NavigationTransitionTime { get; } = TimeSpan.FromMilliseconds(NavigationTransitionTimeMS);

        public ProductSetupPhase(ISetupTaskFactory setupTaskFactory)
        {
            SetupTaskFactory = setupTaskFactory;
            // Created in the base constructor, which runs before any subclass constructor body, so
            // subclasses can call Components.Add straight away.
            Components = new List<IProductSetupComponent>();
        }

        public List<IProductSetupComponent> Components { get; }
        /// <summary>
        /// Returns the live list rather than a copy, so components added later still appear through
        /// Entities.
        /// </summary>
        public IEnumerable<ISetupEntityDescriptor> Entities => Components;

        /// <summary>
        /// Uses the runtime type, so a RoomCompensationPhase instance reports
        /// "RoomCompensationPhase" rather than the base class name.
        /// </summary>
        public string Name => GetType().Name;
        /// <summary>
        /// Stays false unless a subclass sets it; of these phases, only
        /// PushMarketingPermissionPhase does.
        /// </summary>
        public bool IsPartOfUserFlow { get; protected set; }
    }
}
