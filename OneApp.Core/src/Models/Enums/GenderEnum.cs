namespace OneApp.Core.Models.Enums;

/// <summary>
///   Values for gender.
/// </summary>
public enum GenderEnum
{
  /// <summary>
  /// Unknown is the default when no value is given.
  /// </summary>
  Unknown,
  Male,
  Female,
  Other,
  Unspecified
}
