/*
 * Builds the one-byte write that carries only the DfuKickOff command code, 3.
 */
namespace OneApp.SharedPortableAudio.Ble.DFU.Write;

public class DfuKickOff : IOtaWrite
{
    public DfuKickOff()
    {
        SetContent();
    }

    public DfuWriteCommand Command => DfuWriteCommand.DfuKickOff;

    public byte[] Content { get; private set; }

    private void SetContent()
    {
        Content = [(byte)this.Command];
    }
}
