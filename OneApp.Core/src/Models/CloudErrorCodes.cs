namespace OneApp.Core.Models;

/// <summary>
///   Cloud error codes for OneApp.
/// </summary>
public static class CloudErrorCodes
{
  /// <summary>
  ///   ErrorCode indicating the object were request no longer exsists.
  /// </summary>
  public const string ObjectDeleted = "Error_ObjectDeleted";

  /// <summary>
  ///   Indicates that the registration email is already being used by another account.
  /// </summary>
  public const string EmailAlreadyInUse = "Error_EmailAlreadyInUse";

  /// <summary>
  ///   Too short password.
  /// </summary>
  public const string PasswordTooShort = "Error_PasswordTooShort";

  /// <summary>
  ///   Indicates that the product serial number is already assigned to a user account.
  /// </summary>
  public const string DeviceAlreadyAssignedToAccount = "Error_DeviceAlreadyAssignedToAccount";

  /// <summary>
  ///   Indicates that the Udn is already assigned to a dlna server on the account.
  /// </summary>
  public const string DlnaServerAlreadyExistsOnAccount = "Error_DlnaServerUdnAlreadyExistOnAccount";

  /// <summary>
  /// Compared as exact text with the error code sent by the server, so the strings must not change.
  /// </summary>
  public const string EmailDoesNotExist = "Error_EmailNotExist";

  /// <summary>
  /// Returned when the account may not use this server environment.
  /// </summary>
  public const string EnvironmentAccessDenied = "Error_EnvironmentAccessIsDenied";
}
