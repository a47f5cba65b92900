/*
 * Placeholder for listening positions whose members take ids, names, angles and flags but read
 * none of them. Boolean operations pass false to DebugTask.ShouldNotBeCalledAsync, and the
 * string-returning create and duplicate methods pass string.Empty. The list getter passes an empty
 * list and the active-id getter passes a null Guid. GetListeningPositionBySceneAsync supplies a
 * blank ListeningPositionInfo rather than null.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

public class UnavailableListeningPositionManager : IProductListeningPositionManager
{
    public Task<bool> ActivateListeningPositionAsync(string id)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<string> CreateListeningPositionForExpertAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(string.Empty);
    }

    public Task<string?> CreateListeningPositionWithSpeakerGroupAsync(string name, string speakerGroupId, float? angle = default)
    {
        // The angle parameter defaults to null, which is the default of float?, and it is ignored
        // like the name and group id.
        return DebugTask.ShouldNotBeCalledAsync(string.Empty);
    }

    public Task<bool> DeleteListeningPositionAsync(string id)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<string?> DuplicateListeningPositionAsync(string id)
    {
        return DebugTask.ShouldNotBeCalledAsync(string.Empty);
    }

    public Task<bool> IsListeningPositionInActiveStateTriggerAsync(string id)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<List<ListeningPositionInfo>?> GetAllListeningPositionsAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(new List<ListeningPositionInfo>());
    }

    public Task<ListeningPositionInfo?> GetListeningPositionBySceneAsync(string behaviorId)
    {
        // The blank record is built from two empty strings, null and 0, in constructor argument
        // order.
        return DebugTask.ShouldNotBeCalledAsync(new ListeningPositionInfo(string.Empty, string.Empty, null, 0));
    }

    public Task<bool> SetActiveStateTriggerAsync(string id, bool active, bool onlyIfNotSet = false)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> UpdateListeningPositionNameAsync(string listeningPositionId, string name)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> UpdateListeningPositionStandAngleAsync(string id, int angle)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    /// <summary>
    /// Takes a Guid rather than the string ids the other members use.
    /// </summary>
    public Task<bool> DeleteRoomCompensationFiltersAsync(Guid id)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    /// <summary>
    /// Returns a Task despite the missing Async suffix; the explicit Guid? type argument is what
    /// lets null be passed.
    /// </summary>
    public Task<Guid?> GetActiveListeningPositionId()
    {
        return DebugTask.ShouldNotBeCalledAsync<Guid?>(null);
    }
}
