/*
 * Manages presets, speaker groups and per-speaker direction, placement, distance and level, with
 * events for preset and direction changes. It holds state (product, selected preset, group and
 * item) alongside methods that also take a product parameter.
 */
using OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerGroup;
using OneApp.Dratedex.Models.Zaldelio;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product.ZaldelioPreset;
using Role = OneApp.Dratedex.Api.Zone.Resources.Sound.Role;

namespace OneApp.Dratedex.Interfaces.Managers;

public interface IZaldeLioManager
{
  /// <summary>
  /// Settable product held as state, separate from the nullable product arguments that many methods
  /// take.
  /// </summary>
  IProduct? Product { get; set; }

  ZaldeLioAudioPreset? SelectedAudioPreset { get; set; }

  /// <summary>
  /// Get-only here, so it cannot be set through this property.
  /// </summary>
  SpeakerGroup? SelectedSpeakerGroup { get; }

  SpeakerGroupItem? SpeakerGroupItem { get; }


#region ZaldeLio
  event EventHandler PresetChanged;

  event EventHandler<ChangingDirectionStateEventArgs> IsChangingDirectionStateChanged;

  event EventHandler<DirectionChangedEventArgs> SpeakerDirectionChanged;


  Task<List<ZaldeLioAudioPreset>> GetListeningPresetsAsync(IProduct? product);

  /// <summary>
  /// Chooses the selected preset from a caller-supplied list, such as one returned by
  /// GetListeningPresetsAsync.
  /// </summary>
  Task<ZaldeLioAudioPreset?> GetSelectedListeningPresetAsync(List<ZaldeLioAudioPreset> listeningPresets, IProduct? product);

  void CleanUp();

  Task<bool> SetPresetAsync(IProduct? product, string presetId);

  /// <summary>
  /// Needs the group, the item and the speaker whose direction changed, not the speaker alone.
  /// </summary>
  Task<bool> SetSpeakerDirectionAsync(IProduct? product, SpeakerGroup speakerGroup, SpeakerGroupItem speakerGroupItem,
    Speaker speakerThatChangedDirection, ZaldeLioDirection direction);

  Task<bool> SetSpeakerPlacementAsync(Speaker zaldeLioSpeaker, Role leaderRole);


  /// <summary>
  /// Unlike SetLevelAsync, this accepts a null speaker.
  /// </summary>
  Task<bool> SetDistanceAsync(Speaker? zaldeLioSpeaker, double distance);

  Task<bool> SetLevelAsync(Speaker zaldeLioSpeaker, double level);

  /// <summary>
  /// The group id is nullable; the resulting group, or null, is returned.
  /// </summary>
  Task<SpeakerGroup?> SetSelectedSpeakerGroupAsync(IProduct? product, int? speakerGroupId);

  Task PrepareForBeamControlAsync(IProduct? product);


  Speaker? GetSpeaker(SpeakerGroup speakerGroup, string? speakerId);

  ZaldeLioDirection GetSpeakerDirection(IProduct? product, Speaker speaker);

  int GetPresetNumber(ZaldeLioAudioPreset zaldeLioAudioPreset);

  string? GetStereoPlacementText(Role role);

  Task<ZaldeLioInfoBlock?> GetCurrentZaldeLioStateAsync(IProduct? product);
#endregion
}
