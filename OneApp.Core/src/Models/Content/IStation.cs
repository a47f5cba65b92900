/*
 * Contract for a station content item with a name, image and type, plus preset details; the IImage
 * alias selects the playback image interface.
 */
using OneApp.Core.Interfaces.Playback;
using IImage = OneApp.Core.Interfaces.Playback.IImage;

namespace OneApp.Core.Models.Content;

public interface IStation : IContentItem
{
  string Name { get; }

  IImage Image { get; }

  string StationType { get; }

  bool IsPreset { get; }

  string PresetId { get; }

  int PresetNumber { get; }

  string PresetName { get; }
}
