using OneApp.Core.Models.Product.ListeningPosition;

namespace OneApp.Core.Interfaces.Product;
/// <summary>
/// Listening positions are addressed by string id here, while GetActiveListeningPositionId and
/// DeleteRoomCompensationFiltersAsync use Guid. Callers have to convert between the two.
/// </summary>
public interface IProductListeningPositionManager
{
	/// <summary>
	/// gets all listening position from the speaker
	/// </summary>
	/// <returns>list of listening positions</returns>
	Task<List<ListeningPositionInfo>> GetAllListeningPositionsAsync();

	/// <summary>
	/// Gets a listening position by scene.
	/// </summary>
	/// <param name="behaviorId">The behavior id.</param>
	/// <returns>Listening position or null if not found.</returns>
	Task<ListeningPositionInfo> GetListeningPositionBySceneAsync(string behaviorId);

	/// <summary>
	/// Duplicates a listeningposition.
	/// </summary>
	Task<string> DuplicateListeningPositionAsync(string id);

	/// <summary>
	/// Deletes a listeningposition.
	/// </summary>
	Task<bool> DeleteListeningPositionAsync(string id);

	/// <summary>
	/// Updates the name of a listeningposition.
	/// </summary>
	Task<bool> UpdateListeningPositionNameAsync(string listeningPositionId, string name);

	/// <summary>
	/// Creates a listeningposition for expert.
	/// If speakers structure is not found, it will reset the settings to factory.
	/// </summary>
	/// <returns>The id of the listening position or null if not created</returns>
	Task<string> CreateListeningPositionForExpertAsync();

	/// <summary>
	/// Creates a listeningposition with speakergroup.
	/// Only use this method if you want to create a listeningposition for experts.
	/// </summary>
	/// <returns>The id of the listening position or null if not created</returns>
	Task<string> CreateListeningPositionWithSpeakerGroupAsync(string name, string speakerGroupId, float? angle = null);

	/// <summary>
	/// Activates a listeningposition.
	/// </summary>
	Task<bool> ActivateListeningPositionAsync(string id);

	/// <summary>
	/// Takes the angle as an int, whereas CreateListeningPositionWithSpeakerGroupAsync accepts a
	/// nullable float.
	/// </summary>
	Task<bool> UpdateListeningPositionStandAngleAsync(string id, int angle);

	/// <summary>
	/// Reports whether the position is included in the active state trigger that
	/// SetActiveStateTriggerAsync controls.
	/// </summary>
	Task<bool> IsListeningPositionInActiveStateTriggerAsync(string id);

	/// <summary>
	/// Null means no listening position is active.
	/// </summary>
	Task<Guid?> GetActiveListeningPositionId();

	/// <summary>
	/// When onlyIfNotSet is true, a trigger that is already set is left as it is, so a user's
	/// existing choice is not overwritten.
	/// </summary>
	Task<bool> SetActiveStateTriggerAsync(string id, bool active, bool onlyIfNotSet = false);

	/// <summary>
	/// Removes room compensation filters by Guid. Note the id type differs from the string ids used
	/// elsewhere in this interface.
	/// </summary>
	Task<bool> DeleteRoomCompensationFiltersAsync(Guid id);
}
