/*
 * Cuts a byte array into MTU-sized packages, groups them into clusters, and tracks the offset
 * reported back through RegisterOffset. GetNextDataPackageCluster always builds packages from
 * CurrentOffset. Only RegisterOffset moves that offset and updates IsComplete, so the same cluster
 * is rebuilt until a new offset is registered. Every package starts with one header byte: the low
 * seven bits hold the sequence number within the cluster, starting at 1, and the top bit flags the
 * last package. ParseDataPackageFromPayload reads that byte back.
 */
using OneApp.Logging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace OneApp.Syrotec.Ble.Protocol
{
    internal class SyrotecDataTransferSink
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SyrotecDataTransferSink));
        private readonly byte[] _dataToSend;
        /// <summary>
        /// Packages per cluster; it starts at the constructor value (4 by default) and is replaced
        /// by every RegisterOffset call.
        /// </summary>
        private int  _clusterSize;

        internal SyrotecDataTransferSink(byte[] dataToSend, int mtuSize, int clusterSize = 4)
        {
            _dataToSend = dataToSend;
            _clusterSize = clusterSize;
            MtuSize = mtuSize;
        }

        public bool IsComplete { get; private set; }

        public int CurrentOffset { get; private set; }

        public int TotalPayloadLength => _dataToSend.Length;

        public double PercentageDone
        {
            get
            {
                // For example, offset 19 of 50 bytes gives 38.0; empty data yields 0 instead of
                // dividing by zero.
                return TotalPayloadLength != 0 ? (double)CurrentOffset / TotalPayloadLength * 100 : 0;
            }
        }

        public int MtuSize { get; }

        internal static SyrotecDataPackage ParseDataPackageFromPayload(byte[] payload)
        {
            // BitArray numbers bits from the least significant, so index 7 is the top bit: header
            // 0x83 parses as end of data with sequence 3.
            BitArray bitArray = new(new[] { payload[0] });
            bool isEndOfData = bitArray[7];
            bitArray[7] = false;
            byte[] result = new byte[1];
            bitArray.CopyTo(result, 0);
            byte sequenceNumber = result[0];
            // The payload alone carries no offset, so 0 is stored; the payload keeps its header
            // byte.
            return new SyrotecDataPackage(payload, sequenceNumber, 0, isEndOfData);
        }

        internal void RegisterOffset(int offset, int clusterSize)
        {
            CurrentOffset = offset;
            _logger.Debug(() => $"{nameof(RegisterOffset)} CurrentOffset: {CurrentOffset}, Length: {_dataToSend.Length}");

            // A size of 0 is only logged and still stored, after which the next cluster contains
            // no packages.
            if (clusterSize == 0)
            {
                _logger.Warn($"Cluster size was 0. Size:{clusterSize} (Current cluster size {_clusterSize})");
            }

            if (clusterSize != _clusterSize)
            {
                _logger.Warn($"Changing cluster size to {clusterSize} (Current cluster size {_clusterSize})");
            }
            
            _clusterSize = clusterSize;
            // An offset at or past the data length marks completion, for example 50 for 50 bytes.
            IsComplete = CurrentOffset >= _dataToSend.Length;
        }

        internal DataCluster GetNextDataPackageCluster(int clusterNumber)
        {
            List<SyrotecDataPackage> packageList = new();
            int startOffset = 0, currentOffset = 0;
            bool isEndOfData = false;

            // Stops after the package flagged as last, so the final cluster can hold fewer than
            // _clusterSize packages.
            for (int i = 0; i < _clusterSize; i++)
            {
                byte sequenceNumber = (byte)(i + 1);
                SyrotecDataPackage package = CreateDataPackageFromFullPayload(sequenceNumber);

                if (i == 0)
                {
                    startOffset = package.Offset;
                }

                // Payload length counts the header byte, so this is the offset just past the
                // package's data: 12 data bytes at offset 38 give 38 + 13 - 1 = 50.
                currentOffset = package.Offset + package.PackagePayload.Length - 1;
                isEndOfData = package.IsEndOfData;
                packageList.Add(package);

                if (package.IsEndOfData)
                {
                    break;
                }
            }

            return new DataCluster(clusterNumber, packageList, startOffset, currentOffset, isEndOfData);
        }

        private SyrotecDataPackage CreateDataPackageFromFullPayload(byte sequenceNumber)
        {
            int currentDataPayloadSize = MtuSize - 1; // A size of 1 is for the sequence number 
            // With MtuSize 20, each package carries 19 data bytes, so sequence 3 starts at
            // CurrentOffset + 38.
            int sequenceOffset = CurrentOffset + ((sequenceNumber - 1) * currentDataPayloadSize);
            int bytesLeftInDataToSend = TotalPayloadLength - sequenceOffset;
            
             // For 50 bytes from offset 0, sequence 3 has 12 bytes left, which fit, so it is
             // flagged last and the cluster loop ends there.
             bool isLastInPackage = bytesLeftInDataToSend <= currentDataPayloadSize;

             int dataLength = Math.Min(currentDataPayloadSize, bytesLeftInDataToSend);

            // With no bytes left the length is zero or negative, so Take yields nothing and the
            // package is header only.
            byte[] dataToSendInPackage = _dataToSend.Skip(sequenceOffset).Take(dataLength).ToArray();

            BitArray bitArray = new(8);
            BitArray sequenceBitArray = new(new[] { sequenceNumber });

            for (int i = 0; i < 8; i++)
            {
                bool currentBit = sequenceBitArray.Get(i);
                bitArray.Set(i, currentBit);
            }

            // Copying the sequence bits and then setting bit 7 gives, for example, 0x03, or 0x83
            // as the last package.
            bitArray[7] = isLastInPackage;
            
            byte[] headerPayload = new byte[1];
            bitArray.CopyTo(headerPayload, 0);

            byte[] fullPackagePayload = new byte[dataToSendInPackage.Length + 1];
            
            fullPackagePayload[0] = headerPayload[0];
            Array.Copy(dataToSendInPackage, 0, fullPackagePayload, 1, dataToSendInPackage.Length);

            return new SyrotecDataPackage(fullPackagePayload, sequenceNumber, sequenceOffset, isLastInPackage);
        }
    }
}
