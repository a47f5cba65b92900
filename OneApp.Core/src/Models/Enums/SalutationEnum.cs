namespace OneApp.Core.Models.Enums;

/// <summary>
///   Values for the salutation.
/// </summary>
public enum SalutationEnum
{
  /// <summary>
  /// Unknown is the default value.
  /// </summary>
  Unknown,
  Mr,
  Mrs,
  Ms,
  Dr,
  mr = Mr
}
