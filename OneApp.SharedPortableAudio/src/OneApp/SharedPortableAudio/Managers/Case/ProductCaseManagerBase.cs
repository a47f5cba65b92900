/*
 * Base for case product managers, exposing the inherited BLE product through a case-named property
 * that may be null.
 */
using OneApp.SharedPlatforms.Interfaces.Product;

namespace OneApp.SharedPortableAudio.Managers.Case
{
    public abstract class ProductCaseManagerBase : PortableProductManagerBase<IRalvinexCaseBleProduct>
    {
        protected IRalvinexCaseBleProduct? RalvinexCaseBleProduct => RalvinexBleProduct;
    }
}
