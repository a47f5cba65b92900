/*
 * Exposes two fixed strings as read-only properties: the FOTA mode name and the case version
 * string for cases stuck in FOTA mode.
 */
namespace OneApp.SharedPlatforms.Models
{
    public static class BleCommonConstants
    {
        public static string FotaMode
        {
            get
            {
                return "FOTA";
            }
        }

        public static string CaseVersionForCasesStuckInFotaMode
        {
            get
            {
                return "5.0.0";
            }
        }
    }
}
