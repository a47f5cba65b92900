/*
 * Pairs a wake count with an initially empty, non-replaceable list of wake reasons.
 */
using System.Collections.Generic;
using OneApp.Syrotec.Ble.Protocol;

namespace OneApp.Syrotec.Models.Diagnostics
{
    public class WakeHistory
    {
        public int WakeCount { get; set; }

        public List<wakeUpReasont> WakeReasons { get; } = new();
    }
}
