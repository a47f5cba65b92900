namespace OneApp.Core.Models.Enums;

/// <summary>
///   The physical remote type
/// </summary>
public enum RemoteType
{
  /// <summary>
  /// Unknown is the default value.
  /// </summary>
  Unknown,
  BelsabexOne,
  Essence,
  Halo,
  Belsabex,
  One,
  Unkown
}
