using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Models;

namespace OneApp.SharedPortableAudio.Models;

public abstract class CaseBlsolleDexBase : BlsolleDex
{
    /// <summary>
    /// Forwards both arguments unchanged to BlsolleDex; the adapter may be null.
    /// </summary>
    protected CaseBlsolleDexBase(BlsolleDex blsolleDex, IRalvinexBleAdapter? ralvinexBleAdapter) : base(blsolleDex, ralvinexBleAdapter)
    {
    }
}
