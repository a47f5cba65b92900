/*
 * Outcomes of a password change; WrongCurrentPassword is an alias of WrongPassword.
 */
namespace OneApp.Core.Models.Accounts;

public enum ChangePasswordResponse
{
  Failed,

  WrongPassword,

  Success,
  WrongCurrentPassword = WrongPassword
}
