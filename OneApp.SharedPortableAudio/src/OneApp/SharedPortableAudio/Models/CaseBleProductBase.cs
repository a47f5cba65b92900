using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Models;

namespace OneApp.SharedPortableAudio.Models;

public abstract class CaseBleProductBase : BleProduct
{
    /// <summary>
    /// Forwards both arguments unchanged to BleProduct; the adapter may be null.
    /// </summary>
    protected CaseBleProductBase(BleProduct bleProduct, IRalvinexBleAdapter? ralvinexBleAdapter) : base(bleProduct, ralvinexBleAdapter)
    {
    }
}
