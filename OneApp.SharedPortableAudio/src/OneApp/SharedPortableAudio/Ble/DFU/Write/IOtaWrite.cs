/*
 * Command codes and the shape every DFU write shares: a code plus raw bytes.
 */
namespace OneApp.SharedPortableAudio.Ble.DFU.Write;

public enum DfuWriteCommand
{
    OtaStartWrite = 1,
    AppendDfuData = 2,
    DfuKickOff = 3
}

public interface IOtaWrite
{
    DfuWriteCommand Command { get; }

    byte[] Content { get; }
}
