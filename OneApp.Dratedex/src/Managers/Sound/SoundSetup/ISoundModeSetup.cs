using OneApp.Dratedex.Api.Zone.Resources.Sound.SoundMode;
using SoundModeModel = OneApp.Dratedex.Models.Sound.SoundMode;

namespace OneApp.Dratedex.Managers.Sound.SoundSetup;

public interface ISoundModeSetup
{
  /// <summary>
  /// Null when the modes cannot be read.
  /// </summary>
  Task<List<SoundModeModel>?> GetAvailableSoundModesAsync();

  Task<bool> SetActiveSoundModeAsync(string id);

  Task<SoundMode?> GetSoundModeAsync(string id);

  Task<SoundMode?> GetActiveSoundModeAsync();

  /// <summary>
  /// Get all soundmodes that are available for the App to use. The bool value determines if the user is allowed to edit the presets or not.
  /// </summary>
  Task<Dictionary<SoundMode, bool>> GetSoundModesAsync();

  /// <summary>
  /// Resets the mode with the given id. It returns false on failure.
  /// </summary>
  Task<bool> ResetSoundModeAsync(string id);
}
