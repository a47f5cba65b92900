/*
 * Only the first-time start-up, settings menu and select-place setups may go to the start
 * location; all other start types return false.
 */
using OneApp.Core.Models.Enums;

namespace OneApp.Application.Extensions;

public static class SetupStartTypeExtensions
{
    public static bool CanGoToStartLocation(this SetupStartType setupStartType)
    {
        return setupStartType is SetupStartType.FirstTimeStartUpFlow or
            SetupStartType.CalledFromSettingsMenuPage or
            SetupStartType.SelectPlaceScreenCalledFlow;
    }
}
