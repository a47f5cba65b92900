using OneApp.Core.Models.Product;
using System;

namespace OneApp.Core.Events;

/// <summary>
/// Raised when a product info was updated.
/// </summary>
public class ProductInfoEventArgs : EventArgs
{
    public ProductInfoEventArgs(ProductInfo productInfo)
    {
        ProductInfo = productInfo;
    }

    public ProductInfo ProductInfo { get; }
}
