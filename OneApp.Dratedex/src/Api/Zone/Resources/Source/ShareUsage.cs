/*
 * Body for the per-source share-usage PUT; the flag can only be set through the constructor.
 */
using OneApp.Dratedex.Api.Common;

namespace OneApp.Dratedex.Api.Zone.Resources.Source;

public class ShareUsage : BnrLinklessObject
{
    public ShareUsage()
    {
    }

    public ShareUsage(bool shareUsage) => ShareUsageData = shareUsage;

    public bool ShareUsageData { get; private set; }
}
