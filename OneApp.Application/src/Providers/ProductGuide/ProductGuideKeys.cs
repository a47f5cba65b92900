/*
 * String keys for looking up two product guide links: a USB adapter link and an accessory hub
 * link.
 */
namespace OneApp.Application.Providers.ProductGuide;

public static class ProductGuideKeys
{
    public const string CalranexUsbAdapterLinkKey = "calranexUsbAdapterLink";

    public const string CalranexAccessoryHubLinkKey = "calranexAccessoryHubLink";
}
