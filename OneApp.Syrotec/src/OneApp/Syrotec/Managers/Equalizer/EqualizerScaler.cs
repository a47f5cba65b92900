using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace OneApp.Syrotec.Managers.Equalizer
{
    /// <summary>
    /// The device range ±32767 maps onto the UI range ±6, e.g. 16384 becomes round(3.0) = 3 and UI
    /// 3 becomes round(16383.5) = 16384.
    /// </summary>
    public static class EqualizerScaler
    {
        public static List<int> ScaleToUIValues(this List<int> values)
        {
            return values.Select(i =>
                (int)Math.Round(((float)i / 32767f) * 6f)).ToList();
        }

        public static List<int> ScaleToApiValues(this List<int> values)
        {
            return values.Select(i =>
                (int)Math.Round(((float)i / 6f) * 32767f)).ToList();
        }

        /// <summary>
        /// Counts 0 and 5 are returned unchanged and 10 is halved; any other count breaks into an
        /// attached debugger and is returned as is.
        /// </summary>
        public static List<int> PickUIValues(this List<int> values)
        {
            switch (values.Count)
            {
                case 0:
                case 5:
                    // Pick values from the product that are compatible with the UI
                case 10:
                    // Create an array of every second value starting from index 0; e.g. [0, 0, 2, 2, 4, 4, 6, 6, 8, 8] => [0, 2, 4, 6, 8]
                    break;
                default:
                    if (Debugger.IsAttached)
                        Debugger.Break();
                    break;
            }

            if (values.Count != 10) return values;

            return values.Where((v, i) => i % 2 == 0).ToList();
        }
    }
}
