/*
 * Exposes a panic-log characteristic as a list of raw bytes on read and sends a single byte on
 * write. Support follows the product's panic-log capability flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Core.Models.Product.Capability;
using OneApp.SharedPortableAudio.Services;
using Plugin.BLE.Abstractions.Contracts;

namespace OneApp.Play.Api.PanicLogs;

public class PanicLogsProperty : ByteArrayProperty<List<byte>, byte>
{
    public PanicLogsProperty(Func<Task<ICharacteristic>> characteristicTask, PortableAudioCapabilities productConfiguration, bool notifyPropertyChanged = true)
        : base(characteristicTask, productConfiguration, notifyPropertyChanged)
    {
    }

    protected override bool InnerIsSupported(PortableAudioCapabilities productConfiguration) =>
        productConfiguration.SupportsPlayPanicLogs;

    /// <summary>
    /// Copies every received byte in order with no length check, so an empty payload gives an empty
    /// list.
    /// </summary>
    protected override List<byte> InnerRead(byte[] data) => data.ToList();

    protected override byte[] InnerWrite(byte result) => [result];
}
