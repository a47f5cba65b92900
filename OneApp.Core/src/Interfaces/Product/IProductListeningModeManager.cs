using OneApp.Core.Interfaces.Product.SoundMode;
using OneApp.Core.Models.Product.SoundMode;

namespace OneApp.Core.Interfaces.Product;

/// <summary>
/// A way to handle the current mode in the speakers for Listening Modes
/// </summary>
public interface IProductListeningModeManager
{
	/// <summary>
	/// The active listening mode has changed
	/// </summary>
	public event EventHandler<ListeningMode> ListeningModeChanged;

	/// <summary>
	/// The currently active listeningmode.
	/// </summary>
	Task<int?> GetActiveListeningModeIdAsync();

	/// <summary>
	/// Updates the active listening mode
	/// </summary>
	Task SetActiveListeningModeAsync(int id);

	/// <summary>
	/// Get all available listeningmodes
	/// These should contain all settings.
	/// NewSoundFeatures will NOT work with this.
	/// </summary>
	Task<List<ListeningMode>> GetAvailableListeningModesAsync();

	/// <summary>
	/// Update values of a listeningmode.
	/// </summary>
	Task<bool> UpdateListeningModeAsync(ListeningMode mozartListeningMode, int id);

	/// <summary>
	/// Update values of a listeningmode.
	/// </summary>
	Task<bool> UpdateListeningModeAsync(ListeningMode mozartListeningMode);

	/// <summary>
	/// Delete a listeningmode
	/// </summary>
	Task<bool> DeleteListeningModeAsync(int id);

	/// <summary>
	/// Get all of the features for the new sound settings
	/// </summary>
	Task<List<IListeningModeFeatureSettings>> GetSoundFeaturesAsync();

	/// <summary>
	/// Fetches a single listening mode by the same int id used by SetActiveListeningModeAsync and
	/// DeleteListeningModeAsync.
	/// </summary>
	Task<ListeningMode> GetListeningModeByIdAsync(int id);

	/// <summary>
	/// A second listing of the modes, kept apart from GetAvailableListeningModesAsync, whose
	/// summary says it does not work with NewSoundFeatures.
	/// </summary>
	Task<List<ListeningMode>> GetAvailableListeningModesConvertedAsync();

	/// <summary>
	/// Returns feature settings typed as IListeningModeFeatureSettings, the same element type as
	/// GetSoundFeaturesAsync.
	/// </summary>
	Task<List<IListeningModeFeatureSettings>> GetListeningModeFeatureSettingsAsync();
	/// <summary>
	/// Resets every mode and returns the resulting list, so callers can replace their cached modes
	/// in one step instead of fetching them again.
	/// </summary>
	Task<List<ListeningMode>> ResetListeningModesAsync();
	/// <summary>
	/// Resets one mode by id and returns its state after the reset.
	/// </summary>
	Task<ListeningMode> ResetListeningModeAsync(int listeningModeId);
	/// <summary>
	/// Returns only success. Callers must list the modes again to learn the id the new mode
	/// received.
	/// </summary>
	Task<bool> CreateNewListeningModeAsync(ListeningMode listeningMode);
	/// <summary>
	/// Marks the given modes as the product's favourites (the ToneTouch migration passes the ids of
	/// the former position presets).
	/// </summary>
	Task AddFavoriteListeningModesAsync(List<int> listeningModeIds);
}
