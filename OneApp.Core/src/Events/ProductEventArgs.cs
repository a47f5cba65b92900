using OneApp.Core.Interfaces;
using System;

namespace OneApp.Core.Events;

/// <summary>
/// Event arguments naming the product whose state changed.
/// </summary>
public class ProductEventArgs : EventArgs
{
    public ProductEventArgs(IProduct? product)
    {
        Product = product;
    }

    public IProduct? Product { get; }
}
