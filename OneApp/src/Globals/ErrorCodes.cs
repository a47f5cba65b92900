/*
 * Holds an error code constant whose value equals its own member name.
 */
namespace OneApp.Globals
{
    public static class ErrorCodes
    {
        public const string MobileApp_Session_PasswordExpired = "MobileApp_Session_PasswordExpired";
    }
}
