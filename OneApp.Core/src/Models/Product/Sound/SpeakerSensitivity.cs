/*
 * Mutable speaker sensitivity settings: an enabled flag, a sensitivity type and a maximum tilt in
 * degrees.
 */
namespace OneApp.Core.Models.Product.Sound
{
    public class SpeakerSensitivity
    {
        public bool Enabled { get; set; }

        public SpeakerSensitivityType Type { get; set; }

        public int MaxTiltDegree { get; set; }
    }
}
