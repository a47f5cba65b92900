/*
 * Holds one sensor diagnostic indication: which sensor and side, status values of several sensor
 * kinds, an optional IMU status, and when it was recorded.
 */
using System;
using OneApp.Syrotec.Ble.Protocol;

namespace OneApp.Syrotec.Models.Diagnostics
{
    public class SensorDiagnosticInd
    {
        public diagDeviceIdt Sensor { get; set; }

        public SideT Side { get; set; }

        public iqs7223WearStatust WearDetectStatusDH14 { get; set; }

        public tmd2635WearStatust WearDetectStatusDE16 { get; set; }

        public df8800HeadbandStatust HeadbandStatus { get; set; }

        public icm45605Eventt? IMUStatus { get; set; }

        public DateTime Timestamp { get; set; }
    }
}
