/*
 * Settable description of a DSP filter: display name, active flag, id, category and a
 * SoundDspFilterType.
 */
using OneApp.Core.Models.Enums;

namespace OneApp.Core.Models.Product.Sound
{
    public class DspFilter
    {
        public string FriendlyName { get; set; }

        public bool Active { get; set; }

        public string Id { get; set; }

        public string Category { get; set; }

        public SoundDspFilterType Type { get; set; }
    }   
}
