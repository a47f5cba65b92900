/*
 * Pairs a product with its integrated setup info, which may be absent, and a flag that marks the
 * product as ignored. The text form picks among the three states.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Models.IntegratedSetup;

namespace OneApp.Application.Models.IntegratedSetup;

public class SystemProductsResult
{
    public SystemProductsResult(IProduct product, IntegratedSetupInfo? integratedSetupInfo, bool ignored = false)
    {
        Product = product;
        IntegratedSetupInfo = integratedSetupInfo;
        ProductWasIgnored = ignored;
    }

    public IProduct Product { get; }
    public IntegratedSetupInfo? IntegratedSetupInfo { get; }
    public bool ProductWasIgnored { get; }

    public override string ToString()
    {
        // The info takes priority over the flag. With info present, its text is returned even if
        // ignored is true; otherwise the result is "Ignored" or "No Info".
        return IntegratedSetupInfo != null ? IntegratedSetupInfo.ToString() : ProductWasIgnored ? "Ignored" : "No Info";
    }
}
