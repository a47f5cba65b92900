/*
 * Reads a six-byte MAC address by a request-then-read exchange: ReadAsync writes a one-byte token
 * to the characteristic, reads the reply, checks that it begins with that token and returns the
 * six bytes after it. It replaces the base read path, so InnerRead and InnerWrite only throw.
 * Failures other than cancellation are logged and yield null instead of an exception.
 */
using OneApp.Core.Models.Product.Capability;
using OneApp.SharedPortableAudio.Services;
using OneApp.Utilities.Extensions;
using Plugin.BLE.Abstractions.Contracts;

namespace OneApp.Play.Api.Device;

public class MacAddressProperty : ByteArrayProperty<byte[], string>
{
    private readonly Func<Task<ICharacteristic>> _characteristicTask;
    private readonly byte _tokenId;


    public MacAddressProperty(Func<Task<ICharacteristic>> characteristic, PortableAudioCapabilities productConfiguration) : base(characteristic, productConfiguration, false)
    {
        // Kept so ReadAsync can fetch the characteristic itself instead of going through the base
        // read.
        _characteristicTask = characteristic;
    }

    public override async Task<byte[]> ReadAsync(CancellationToken token = new CancellationToken())
    {
        try
        {
            var characteristic = await _characteristicTask();
            // Cancellation is checked before writing, and OperationCanceledException is excluded
            // from the catch, so cancelling reaches the caller.
            token.ThrowIfCancellationRequested();
            await WritePayloadAsync(new[] { _tokenId }, characteristic, token);
            var (data, _) = await characteristic.ReadAsync(token);
            if (!data.Any())
            {
                throw new InvalidOperationException("No bytes for reading a MacAddress");
            }
            if (data[0] != _tokenId)
            {
                throw new InvalidOperationException("The product did not return the requested data.");
            }

            // Drops the echoed token; a seven-byte reply leaves exactly six bytes, while any other
            // length throws and ends as null.
            var macAddress = data.Skip(1).ToArray();
            if (macAddress.Length != 6)
            {
                throw new InvalidOperationException($"The MAC address was incorrect. Should be 6 bytes, but was {macAddress.Length} bytes.");
            }

            // Data is set only after every check passes, so a failed read leaves the previous
            // value in place.
            Data = macAddress;

            return Data;
        }
        catch (Exception e) when (e is not OperationCanceledException)
        {
            Logger.Warn(e, "Failed reading property");
            return await Task.FromResult((byte[])null);
        }
        
    }

    protected override bool InnerIsSupported(PortableAudioCapabilities productConfiguration)
    {
        return true;
    }

    protected override byte[] InnerRead(byte[] data)
    {
        throw new NotSupportedException();
    }

    protected override byte[] InnerWrite(string result)
    {
        throw new NotSupportedException("Read-only property");
    }
}
