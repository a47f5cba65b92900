/*
 * Placeholder for gestures whose four methods pass neutral values (an empty string, false or an
 * empty list) to DebugTask.ShouldNotBeCalledAsync. None of the methods reads the control or unlock
 * flag it is given.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Gesture;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

public class UnavailableGestureManager : IProductGestureManager
{
    public Task<string> GetAmountOfLocksStatesAsFriendlyTextAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(string.Empty);
    }

    public Task<bool> AreAllGesturesDisabledAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> SetLockStatusForControlAsync(GesturesGroupControlOption control, bool isUnlocked)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<List<GestureModel>> CreateListOfGesturesAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(new List<GestureModel>());
    }
}
