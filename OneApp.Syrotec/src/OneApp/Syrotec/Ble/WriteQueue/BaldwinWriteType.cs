/*
 * Write categories. Default is member 0, so default(BaldwinWriteType) equals Default.
 */
namespace OneApp.Syrotec.Ble.WriteQueue
{
    public enum BaldwinWriteType
    {
        Default,
        AncTransparency,
        AncMode,
        Direct
    }
}
