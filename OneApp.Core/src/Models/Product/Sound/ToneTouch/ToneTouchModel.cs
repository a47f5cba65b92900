/*
 * Holds a ToneTouch configuration, its limits and an Enabled flag derived from the configuration.
 */
using OneApp.Core.Models.Product.Configurations;
using OneApp.Core.Models.Product.Configurations.SoundMode;

namespace OneApp.Core.Models.Product.Sound.ToneTouch
{
    public class ToneTouchModel
    {
        public ToneTouchModel(ToneTouchConfiguration toneTouchConfiguration, ToneTouchLimiting toneTouchLimits)
        {
            SetToneTouch(toneTouchConfiguration);
            Limits = toneTouchLimits;
        }

        public bool Enabled { get; set; }

        public ToneTouchConfiguration Configuration { get; private set; }

        public ToneTouchLimiting Limits { get; private set; }

        /// <summary>
        /// Enabled copies the configuration's own flag and is false for a null configuration.
        /// Enabled can still be changed afterwards without touching Configuration.
        /// </summary>
        public void SetToneTouch(ToneTouchConfiguration toneTouchConfiguration)
        {
            Configuration = toneTouchConfiguration;
            Enabled = toneTouchConfiguration?.Enabled == true;
        }
    }
}
