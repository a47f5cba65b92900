/*
 * Ways the user can sign in, with AutomaticSignIn as the default zero value.
 */
namespace OneApp.Core.Models.Enums;

public enum SignInMethod
{
  AutomaticSignIn,
  UserNameAndPassword,
  Anonymous,
  CreateAccount,
  Email,
  Silent,
  User
}
