/*
 * Fixed Digital PowerLink strings in a nested class: three roles, Standalone, Primary and
 * Secondary, and three channels, Left, Right and All.
 */
namespace OneApp.Cloud.Models
{
    public static class CloudConstants
    {
        public static class DigitalPowerLink
        {
            public const string StandaloneRole = "Standalone";
            public const string PrimaryRole = "Primary";
            public const string SecondaryRole = "Secondary";
            public const string LeftChannel = "Left";
            public const string RightChannel = "Right";
            public const string AllChannels = "All";
        }
    }
}
