/*
 * Contract for firmware package metadata: version, release date, DFU id, a settable Force flag,
 * validation and per-partition bytes. Callers dispose it.
 */
using System;

namespace OneApp.Syrotec.DFU
{
    public interface ISyrotecFirmwareMetadata : IDisposable
    {
        string Version { get; }
        string ReleaseDate { get; }
        bool Force { get; set; }
        uint DfuId { get; }
        Partition[] GetAllPartitions();
        void Validate();
        byte[] GetPartitionBytes(Partition partition);
    }
}
