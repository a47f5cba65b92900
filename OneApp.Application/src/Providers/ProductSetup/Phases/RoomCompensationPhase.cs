/*
 * Runs room compensation setup in three components. The first determines compensation and shows
 * its screen, the second may show the change-placement screen, and the third stores the placement
 * on the product info. Only the last is marked AutomaticallyProceed; the first two end in
 * navigation.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases
{
    public class RoomCompensationPhase : ProductSetupPhase
    {
        public RoomCompensationPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(setupTaskFactory)
        {
            // Loading starts before compensation is determined, so the loading task comes ahead of
            // the room compensation screen.
            var roomCompensationComponent = new ProductSetupComponent("checkRoomCompensation")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateDetermineRoomCompensationTask())
                .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToRoomCompensation));
            Components.Add(roomCompensationComponent);

            // The skip check is chained before the navigation task, so the placement screen is
            // reached only after that check within this component.
            var changePlacementComponent = new ProductSetupComponent("changsolleDexPlacement")
                .AddTask(SetupTaskFactory.CreateSkipIfChangePlacementIsNotRequestedTask())
                .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToRoomCompensationChangePlacement));
            Components.Add(changePlacementComponent);

            // We could not have done the navigation missing pref tasks a moment before.
            // It's better to do it in a component that fires after clicking continue.
            var confirmPlacement = new ProductSetupComponent("SetRoomCompensationPlacementSettings")
                .AddTask(SetupTaskFactory.CreateSetRoomCompensationPlacementOnProductInfoTask())
                .AutomaticallyProceed();
            // Added last, so it follows both navigation components in the list.
            Components.Add(confirmPlacement);
        }
    }
}
