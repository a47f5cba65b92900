/*
 * Mutable line-in settings: a delay bypass flag, a delay in milliseconds and the input
 * sensitivity.
 */
namespace OneApp.Core.Models.Product.Sound
{
    public class LineInSettings
    {
        public bool DelayBypass { get; set; }

        public int DelayMs { get; set; }

        public LineInSensitivity LineinSensitivity { get; set; }
    }
}
