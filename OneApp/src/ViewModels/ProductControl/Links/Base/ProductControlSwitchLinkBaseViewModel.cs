/*
 * Switch-row counterpart of the command-link base, with the same reachability lifecycle: OnLoad
 * checks reachability and subscribes, OnUnload unsubscribes, and each check sets IsEnabled and
 * calls the online or offline hook. The switch starts off, and reachability is also checked in the
 * constructor.
 */
using System.Threading.Tasks;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Events;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.ProductControl;
using OneApp.Core.Models.ProductControl;
using OneApp.Logging;

namespace OneApp.ViewModels.ProductControl.Links.Base;

public abstract class ProductControlSwitchLinkBaseViewModel : SwitchActionCellViewModel, IProductControlActionBase, IProductControlLifeCycle
{
    #region Constructors

    public ProductControlSwitchLinkBaseViewModel(string title, IProduct product)
        : base(title, false)
    {
        _product = product;
        // This runs inside the base constructor, so the online and offline hooks fire before any
        // subclass constructor body has run. An override must not depend on fields that the
        // subclass constructor sets.
        ProductReachableChanged(this, new ProductEventArgs(_product));
    }

    #endregion

    #region Public Properties

    public bool ProductReachable => Product.IsReachable;

    public virtual bool IsDisabledWhenNotReachable => true;

    #endregion

    #region Protected Properties

    protected IProduct Product => _product;

    #endregion

    #region Public Methods

    public virtual Task<bool> OnCheckIfShouldLoad() => Task.FromResult(true);
    public virtual void OnInitialize() { }

    public virtual void OnLoad()
    {
        CheckReachability();
        _product.IsReachableChanged += ProductReachableChanged;
    }

    public virtual void OnUnload()
    {
        _product.IsReachableChanged -= ProductReachableChanged;
    }

    public virtual void OnProductChangedToOffline() { }

    public virtual void OnProductChangedToOnline() { }

    #endregion

    #region Private Methods

    private void ProductReachableChanged(object sender, ProductEventArgs e)
    {
        CheckReachability();
        // CheckReachability has already raised this notification, so a reachability event produces
        // it twice.
        RaisePropertyChanged(nameof(ProductReachable));
    }

    private void CheckReachability()
    {
        if (ProductReachable)
        {
            IsEnabled = true;
            OnProductChangedToOnline();
        }
        else
        {
            // The inverse of IsDisabledWhenNotReachable: the default of true turns the switch off
            // and makes it non-interactive while the product is unreachable.
            IsEnabled = !IsDisabledWhenNotReachable;
            OnProductChangedToOffline();
        }

        RaisePropertyChanged(nameof(ProductReachable));
    }
    private readonly IProduct _product;

    #endregion
}
