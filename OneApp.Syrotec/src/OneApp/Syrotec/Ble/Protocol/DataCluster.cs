/*
 * Immutable record of one numbered cluster of SyrotecDataPackage items, the offset range they
 * cover, and whether the data ends in it.
 */
using System.Collections.Generic;

namespace OneApp.Syrotec.Ble.Protocol
{
    internal class DataCluster
    {
        public DataCluster(int clusterNumber, List<SyrotecDataPackage> packages, int firstOffset, int lastOffset, bool hasLastData)
        {
            ClusterNumber = clusterNumber;
            // Stores the caller's list itself, so later changes to it show through Packages.
            Packages = packages;
            FirstOffset = firstOffset;
            LastOffset = lastOffset;
            HasEndOfData = hasLastData;
        }

        public int ClusterNumber { get; }

        public List<SyrotecDataPackage> Packages { get; }

        public int FirstOffset { get; }

        public int LastOffset { get; }

        public bool HasEndOfData { get; }

        /// <summary>
        /// LastOffset counts as exclusive: offsets 100 and 160 give 60 bytes. A LastOffset below
        /// FirstOffset gives a negative count.
        /// </summary>
        public int NumberOfBytes => LastOffset - FirstOffset;

        public override string ToString()
        {
            return $"#{ClusterNumber}, {Packages.Count} packages, offsets:[{FirstOffset} - {LastOffset}] {(HasEndOfData  ? "EndOfData" : string.Empty)}";
        }
    }
}
