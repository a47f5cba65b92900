/*
 * Microphone LED and mute flags; the parameterless constructor leaves both false, and the other
 * sets them directly.
 */
namespace OneApp.Core.Models.Product.Microphone
{
    public class MicrophoneInfo
    {
        public MicrophoneInfo()
        {
        }

        public MicrophoneInfo(bool ledEnabled, bool isMuted)
        {
            LedEnabled = ledEnabled;
            IsMuted = isMuted;
        }

        public bool LedEnabled { get; set; }

        public bool IsMuted { get; set; }
    }
}
