/*
 * Shows the Bluetooth pairing video by reusing the shared support video page, adding no behavior
 * of its own.
 */
using OneApp.PageModels.Features.ProductSetup.Support;
using OneApp.PageModels.Features.ProductSetup.Tutorial;

namespace OneApp.Pages.ProductSetup.Support;

public class ProductSupportBluetoothPairingVideoContentPage : ProductSupportVideoPage
{
    /// <summary>
    /// The model and a constant true go to ProductSupportVideoPage, which decides what that flag
    /// does.
    /// </summary>
    public ProductSupportBluetoothPairingVideoContentPage(ProductSupportBluetoothPairingVideoPageModel pageModel) : base(pageModel, true) { }
}
