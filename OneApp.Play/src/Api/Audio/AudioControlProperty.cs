/*
 * Maps the audio-control characteristic: a read of three to five bytes becomes an AudioControl,
 * and a playback command is written as one or two bytes. Support is unconditional, so the property
 * is offered for every capability set.
 */
using OneApp.Core.Models.Audio;
using OneApp.Core.Models.Product.Capability;
using OneApp.SharedPortableAudio.Services;
using Plugin.BLE.Abstractions.Contracts;

namespace OneApp.Play.Api.Audio;

public class AudioControlProperty : ByteArrayProperty<AudioControl, (PlaybackCommand,byte)>
{
    public AudioControlProperty(Func<Task<ICharacteristic>> characteristic, PortableAudioCapabilities productConfiguration) : base(characteristic, productConfiguration, true)
    {
    }

    protected override bool InnerIsSupported(PortableAudioCapabilities productConfiguration)
    {
        return true;
    }

    protected override AudioControl InnerRead(byte[] data)
    {
        if (data == null) throw new ArgumentException("AudioControl data is malformed");

        // Arms are tried top-down, so a six-byte payload matches the first arm and its extra byte
        // is ignored; byte 3 is a flag where any non-zero value means true, and with three bytes
        // it defaults to false.
        return data.Length switch
        {
            >= 5 => new AudioControl(data[0], data[1], data[2], (data[3]>0), data[4]),
            >= 4 => new AudioControl(data[0], data[1], data[2], (data[3]>0)),
            >= 3 => new AudioControl(data[0], data[1], data[2], false),
            _ => throw new ArgumentException("AudioControl data is malformed")
        };
    }

    protected override byte[] InnerWrite((PlaybackCommand, byte) toWrite)
    {
        // Only accept-call, reject-call and play/pause with a zero second byte send two bytes,
        // e.g. (PlayOrPause, 0) gives {command, 0}; every other pair, including those three with a
        // non-zero byte, sends just the command byte.
        if (toWrite is { Item1: PlaybackCommand.AcceptIncomingCall or PlaybackCommand.RejectIncomingCall or PlaybackCommand.PlayOrPause, Item2: 0x00 })
        {
            return new byte[] { ((byte)toWrite.Item1), toWrite.Item2 };
        }
        return new byte[] { ((byte)toWrite.Item1) };
    }
}
