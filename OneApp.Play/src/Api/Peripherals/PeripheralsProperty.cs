/*
 * Decodes a peripherals payload into a count, a connected-device bitmask expanded to indexes, and
 * semicolon-separated names, and encodes writes as an index byte followed by an action byte. The
 * constructor hands the event-listening task to a background runner instead of awaiting it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Core.Models.Product.Capability;
using OneApp.SharedPlatforms.Helpers;
using OneApp.SharedPortableAudio.Services;
using OneApp.Utilities.Threading;
using Plugin.BLE.Abstractions.Contracts;

namespace OneApp.Play.Api.Peripherals;

public class PeripheralsProperty : ByteArrayProperty<PeripheralsData, PeripheralsWriteData>
{
    public PeripheralsProperty(Func<Task<ICharacteristic>> characteristicTask, PortableAudioCapabilities productConfiguration, bool notifyPropertyChanged = true)
        : base(characteristicTask, productConfiguration, notifyPropertyChanged)
    {
        BackgroundTask.RunNonBlocking(StartListeningToCharacteristicEventsAsync(), true);
    }

    protected override bool InnerIsSupported(PortableAudioCapabilities productConfiguration) => productConfiguration.SupportsDevicePeripheralsHistory(new Version(999, 999));
    protected override PeripheralsData InnerRead(byte[] data)
    {
        // Payloads shorter than three bytes yield empty data. Byte 0 is the count, byte 1 the
        // connected bitmask, and the rest is name text.
        if (data.Length >= 3)
        {
            var numberOfEntries = data[0];
            var currentConnected = ConvertBitmaskToListOfIndex(data[1]); // CurrentConnected
            var listLength = data.Length - 2; // getting the actual list
            var listBytes = new byte[listLength];
            // Copies everything after the two header bytes; e.g. a 10-byte payload gives an 8-byte
            // name buffer.
            Buffer.BlockCopy(data, dstOffset: 0, dst: listBytes, srcOffset: 2, count: listLength);
            var list = ByteHelper.StringFromNullTerminatedBytes(listBytes).Split(';', StringSplitOptions.RemoveEmptyEntries).ToList();
            return new PeripheralsData(numberOfEntries, currentConnected, list);
        }

        return new PeripheralsData();
    }

    protected override byte[] InnerWrite(PeripheralsWriteData toWrite) => [(byte)toWrite.IndexOfDevice, (byte)toWrite.Action];

    private List<int> ConvertBitmaskToListOfIndex(byte b)
    {
        var resultList = new List<int>();

        // Check each bit
        for (var i = 0; i < 8; i++)
        {
            // Each set bit i adds index i, lowest bit first; e.g. 0b00000101 gives [0, 2].
            if ((b & (1 << i)) > 0)
            {
                resultList.Add(i);
            }
        }

        return resultList;
    }
}
