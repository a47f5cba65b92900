/*
 * Holds one transfer package as built or received: the full bytes with the header byte included,
 * its sequence number, its source offset (0 when parsed) and its end-of-data flag.
 */
namespace OneApp.Syrotec.Ble.Protocol
{
    internal class SyrotecDataPackage
    {
        internal SyrotecDataPackage(byte[] packagePayload, byte sequenceNumber, int offset, bool isEndOfData)
        {
            PackagePayload = packagePayload;
            SequenceNumber = sequenceNumber;
            IsEndOfData = isEndOfData;
            Offset = offset;
        }

        internal byte SequenceNumber { get; }

        internal int Offset {get;}

        internal byte[] PackagePayload { get; }

        internal bool IsEndOfData { get; }
    }
}
