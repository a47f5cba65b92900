namespace OneApp.Core.Models.Enums;

/// <summary>
///   Required token for various cloud calls
/// </summary>
public enum ServiceTokenType
{
  /// <summary>
  /// Only the app token exists so far.
  /// </summary>
  App
}
