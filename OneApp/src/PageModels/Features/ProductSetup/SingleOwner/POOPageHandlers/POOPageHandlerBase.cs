/*
 * Tracks the product a page handler is attached to and wraps the subclass hooks that subscribe to
 * and unsubscribe from its events.
 */
using System;
using OneApp.Application.Providers.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.PageModels.Features.ProductSetup.SingleOwner.POOPageHandlers;

public abstract class POOPageHandlerBase
{
    private readonly Lazy<IProductSetupInitializer> _setupInitializer;

    protected POOPageHandlerBase(Lazy<IProductSetupInitializer> setupInitializer)
    {
        _setupInitializer = setupInitializer;
    }

    /// <summary>
    /// The initializer is only resolved on first use.
    /// </summary>
    protected IProductSetupInitializer SetupInitializer => _setupInitializer.Value;

    protected IProduct? LoadedProduct { get; private set; }

    /// <summary>
    /// LoadedProduct is set before OnLoad, so events raised right after subscribing already see it.
    /// </summary>
    public void Load(IProduct product)
    {
        LoadedProduct = product;
        OnLoad(product);
    }

    /// <summary>
    /// OnUnload runs while LoadedProduct is still set; the property is cleared afterwards.
    /// </summary>
    public void Unload(IProduct product)
    {
        OnUnload(product);
        LoadedProduct = null;
    }

    protected abstract void OnLoad(IProduct product);

    protected abstract void OnUnload(IProduct product);
}
