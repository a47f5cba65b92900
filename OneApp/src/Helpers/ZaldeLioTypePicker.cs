using OneApp.Dratedex.Models.Zaldelio;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product;

namespace OneApp.Helpers;

/// <summary>
/// Only the Bang and Lizzo software types have a ZaldeLio mode. A null product or any other type
/// gives None.
/// </summary>
public static class ZaldeLioTypePicker
{
    public static ZaldeLioType PickZaldeLioType(IProduct product)
    {
        var ps = product?.ProductType?.ProductSoftware;

        if (ps == ProductSoftware.Bang)
        {
            return ZaldeLioType.MobileMic;
        }

        if (ps == ProductSoftware.Lizzo)
        {
            return ZaldeLioType.LaptopCamera;
        }

        return ZaldeLioType.Unknown; 
    }
}
