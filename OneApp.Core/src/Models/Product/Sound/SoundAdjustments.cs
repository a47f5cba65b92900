/*
 * Immutable bass and treble ranges plus optional loudness, eco-mode and fade-in switches. A null
 * switch stays null rather than becoming false, and fadeIn defaults to null.
 */
namespace OneApp.Core.Models.Product.Sound
{
    public class SoundAdjustments
    {
        public SoundAdjustments(RangeValue bass, RangeValue treble, bool? loudness, bool? ecoMode, bool? fadeIn = null)
        {
            Bass = bass;
            Treble = treble;
            Loudness = loudness;
            EcoMode = ecoMode;
            FadeIn = fadeIn;
        }

        public RangeValue Bass { get; }

        public RangeValue Treble { get; }

        public bool? Loudness { get; }

        public bool? EcoMode { get; }

        public bool? FadeIn { get; }
    }
}
