/*
 * Two per-user flags, returned by GetUserSettingsAsync, that concern geolocation for punches.
 */
namespace OneApp.Models
{
    public class UserSettingsResponse
    {
        public bool RequestGeolocation { get; set; }
        public bool PunchWithoutGeolocation { get; set; }
    }
}
