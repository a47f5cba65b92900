/*
 * Base class for a product-control list row that runs a command and shows a right-pointing
 * chevron. It resolves the app managers, app services and setup initializer from the service
 * locator when constructed, and hands them to subclasses. The host calls OnLoad and OnUnload.
 * OnLoad checks reachability once and then subscribes to the product's reachability event, and
 * OnUnload removes that subscription. Each reachability check sets IsEnabled and calls the online
 * or offline hook, which subclasses override to react.
 */
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Providers.ProductSetup;
using OneApp.Application.Services;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Events;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.ProductControl;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.ProductControl;

namespace OneApp.ViewModels.ProductControl.Links.Base;

public abstract class ProductControlCommandLinkBaseViewModel : CommandActionCellViewModel, IProductControlActionBase, IProductControlLifeCycle
{

    #region Constructors

    /// <summary>
    /// Leaves Command unset, so subclasses using this constructor assign Command in their own
    /// constructor body.
    /// </summary>
    public ProductControlCommandLinkBaseViewModel(string title, IProduct product)
        : base(title, rightImage: ImageType.ChevronRight)
    {
        _appManagers = ServiceHelper.GetService<IAppManagers>();
        _appServices = ServiceHelper.GetService<IAppServices>();
        _productSetupInitializer = ServiceHelper.GetService<IProductSetupInitializer>();
        _product = product;
    }

    /// <summary>
    /// Wraps the given action in a RelayCommand, so the row is tappable without the subclass
    /// assigning Command.
    /// </summary>
    public ProductControlCommandLinkBaseViewModel(string title, IProduct product, System.Action actionForCommand)
        : base(title, new RelayCommand(actionForCommand), rightImage: ImageType.ChevronRight)
    {
        _appManagers = ServiceHelper.GetService<IAppManagers>();
        _appServices = ServiceHelper.GetService<IAppServices>();
        _productSetupInitializer = ServiceHelper.GetService<IProductSetupInitializer>();
        _product = product;
    }

    #endregion

    #region Public Properties

    public bool ProductReachable => Product.IsReachable;

    /// <summary>
    /// The default of true disables the row while the product is unreachable; a subclass that
    /// overrides this to false stays tappable offline.
    /// </summary>
    public virtual bool DisabledWhenNotReachable => true;

    #endregion

    #region Protected Properties

    protected IProduct Product => _product;
    protected IAppManagers AppManagers => _appManagers;
    protected IAppServices AppServices => _appServices;
    protected IProductSetupInitializer ProductSetupInitializer => _productSetupInitializer;

    #endregion

    #region Public Methods

    public virtual Task<bool> OnCheckIfShouldLoad() => Task.FromResult(true);
    public virtual void OnInitialize() { }

    /// <summary>
    /// Checks reachability before subscribing, so the row shows the current state even if the
    /// product never raises a change event.
    /// </summary>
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
    }

    /// <summary>
    /// The hooks run on every check, not only on a change of state, so an override can be called
    /// again for the same state. When unreachable, IsEnabled is the inverse of
    /// DisabledWhenNotReachable: true gives a disabled row, false gives an enabled one.
    /// </summary>
    private void CheckReachability()
    {
        if (ProductReachable)
        {
            IsEnabled = true;
            OnProductChangedToOnline();
        }
        else
        {
            IsEnabled = !DisabledWhenNotReachable;
            OnProductChangedToOffline();
        }

        // Raised after the hooks so bindings re-read ProductReachable once IsEnabled and any hook
        // side effects are already applied.
        RaisePropertyChanged(nameof(ProductReachable));
    }
    private IAppManagers _appManagers;
    private IAppServices _appServices;
    private IProductSetupInitializer _productSetupInitializer;
    private readonly IProduct _product;
    #endregion
}
