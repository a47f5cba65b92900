namespace OneApp.Core.Models.Enums;

/// <summary>
///   The different types of searches that AssistantControl has
/// </summary>
public enum SearchType
{
  /// <summary>
  /// None is last, so the default value is Music.
  /// </summary>
  Music,
  Radio,
  None,
  Station
}
