/*
 * Gives the asset package scale name for a product type, and reports whether the device is big
 * enough for big images.
 */
using OneApp.Core.Models.Product;

namespace OneApp.Application.Interfaces.Services;
public interface IScaleService
{
    string GetAssetPackageScaleName(ProductType productType);

    bool IsBigEnoughForBigImages();
}
