/*
 * Keeps one state machine that describes product availability: no products, none reachable, or
 * reachable products with the selected one reachable, unreachable or absent. The constructor
 * builds it from the current products, hooks the selected product's reachability and listens for
 * list and selection changes. Each change becomes a trigger fired on a background task, and a
 * failure there is only logged. Listeners follow the machine through this class's own stable-state
 * and stability events. On sign-out the machine is discarded and a new one is built from the
 * products present at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OneApp.Core.Enums.ProductControl;
using OneApp.Core.Events;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Messaging;
using OneApp.Logging;
using OneApp.Utilities.Statemachines;
using OneApp.Utilities.Threading;

namespace OneApp.Helpers.Product;

public class ProductsState : IProductsState
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("ProductsState");
    private readonly Lazy<IProductManager> _productManager;
    /// <summary>
    /// This is the product whose IsReachableChanged is currently hooked. It is kept so the same
    /// instance can be unhooked when the selection changes, even though the manager already reports
    /// the new product.
    /// </summary>
    private IProduct? _selectedProduct;
    /// <summary>
    /// Not readonly, because sign-out swaps in a new machine and the event handlers must move with
    /// it.
    /// </summary>
    private StateMachineWithTimeout<ProductManagerState, ProductManagerStateTrigger> _productManagerStateMachine;

    public ProductsState(Lazy<IProductManager> productManager, ITinyMessengerHub messengerHub)
    {
        _productManager = productManager;

        messengerHub.Subscribe<SignedOutMessage>(_ => SignOut());

        // The machine and its handlers must exist before CheckProductConnectivity runs, since that
        // call may fire triggers right away.
        _productManagerStateMachine = CreateStateMachine();
        _productManagerStateMachine.OnStateStable += OnStateStableChanged;
        _productManagerStateMachine.StateStabilityChanged += OnStateStabilityChanged;

        _selectedProduct = ProductManager.SelectedProduct;
        SubscribeToProduct(_selectedProduct);
        CheckProductConnectivity(_selectedProduct);

        // Manager events are hooked last, after the machine and the first product subscription are
        // in place.
        ProductManager.ProductsChanged += OnProductsChanged;
        ProductManager.SelectedProductChanged += OnSelectedProductChanged;
    }

    public event EventHandler<bool>? StateStabilityChanged;
    public event EventHandler<ProductManagerState>? CurrentProductManagerStateChanged;
    public ProductManagerState CurrentState => _productManagerStateMachine.State;
    public bool IsStateStable => _productManagerStateMachine.StableState;
    private IProductManager ProductManager => _productManager.Value;

    private void OnStateStabilityChanged(object? sender, bool isStable)
        => StateStabilityChanged?.Invoke(this, isStable);

    private void OnStateStableChanged(object? sender, StateChangedEventArgs<ProductManagerState> e)
        => CurrentProductManagerStateChanged?.Invoke(this, e.To);

    /// <summary>
    /// The trigger depends on the manager's current product count, not on the collection carried in
    /// the event arguments.
    /// </summary>
    private void OnProductsChanged(object? sender, EventArg<IReadOnlyCollection<IProduct>> e)
    {
        if (ProductManager.AllProducts.Count == 0)
        {
            BackgroundTask.RunNonBlocking(() => _productManagerStateMachine.GuardedFireAsync(ProductManagerStateTrigger.ProductsListUpdatedWithZeroProducts),
                e => _logger.Warn(e, "Failed ProductsChange without products"));
        }
        else
        {
            BackgroundTask.RunNonBlocking(() => _productManagerStateMachine.GuardedFireAsync(ProductManagerStateTrigger.ProductsListUpdated),
                e => _logger.Warn(e, "Failed ProductsChange with products"));
        }
    }

    /// <summary>
    /// Both the stable-state and stability handlers are detached from the old machine and
    /// reattached to the new one.
    /// </summary>
    private void SignOut()
    {
        _productManagerStateMachine.OnStateStable -= OnStateStableChanged;
        _productManagerStateMachine.StateStabilityChanged -= OnStateStabilityChanged;
        _productManagerStateMachine = CreateStateMachine();
        _productManagerStateMachine.OnStateStable += OnStateStableChanged;
        _productManagerStateMachine.StateStabilityChanged += OnStateStabilityChanged;
    }

    private void OnSelectedProductChanged(object? sender, EventArg<IProduct?> productEventArgs)
    {
        // The old product is unhooked before the field is replaced. Otherwise its reachability
        // changes would keep firing triggers after it is no longer selected.
        UnsubscribeToProduct(_selectedProduct);
        _selectedProduct = productEventArgs.Data;
        SubscribeToProduct(_selectedProduct);

        CheckProductConnectivity(_selectedProduct);
        // This reads the manager's selection instead of the event data. When it is null,
        // SelectedProductUnavailable is fired in addition to anything CheckProductConnectivity
        // fired.
        if (ProductManager.SelectedProduct == null)
        {
            BackgroundTask.RunNonBlocking(() => _productManagerStateMachine.GuardedFireAsync(ProductManagerStateTrigger.SelectedProductUnavailable),
                e => _logger.Warn(e, "Failed SelectedProductChange"));
        }
    }

    private void SubscribeToProduct(IProduct? pro)
    {
        if (pro != null)
        {
            pro.IsReachableChanged += OnSelectedProductReachabilityChanged;
        }
    }

    private void UnsubscribeToProduct(IProduct? product)
    {
        if (product != null)
        {
            product.IsReachableChanged -= OnSelectedProductReachabilityChanged;
        }
    }

    private void OnSelectedProductReachabilityChanged(object? sender, ProductEventArgs e)
        => CheckSelectedProduct();

    /// <summary>
    /// This also runs as the entry action of SelectedProductOptional. With no selected product
    /// nothing is fired, so the machine stays where it is.
    /// </summary>
    private void CheckSelectedProduct()
    {
        var selectedProduct = ProductManager.SelectedProduct;
        if (selectedProduct != null)
        {
            // IsReachable is read when the background task runs, not when the event arrived, so
            // the trigger reflects the latest reachability.
            BackgroundTask.RunNonBlocking(() => _productManagerStateMachine.LockedFireAsync(selectedProduct.IsReachable ? ProductManagerStateTrigger.SelectedProductReachable : ProductManagerStateTrigger.SelectedProductUnreachable),
                e => _logger.Warn(e, "Failed checkSelectedProduct"));
        }
    }

    /// <summary>
    /// Branches are tried in order and at most one trigger fires. Example: three products, one of
    /// them reachable, and the machine in MultiroomSelectedProduct while the selected product is
    /// unreachable. The first four checks fail, and SelectedProductUnreachable moves the machine to
    /// MultiroomNoSelectedProduct.
    /// </summary>
    private void CheckProductConnectivity(IProduct? product = null)
    {
        var products = ProductManager.AllProducts;
        if (products.Count == 0)
        {
            // An empty list fires nothing here. The move to NoProducts comes from
            // OnProductsChanged instead.
            return;
        }

        // no available products
        if (!products.Any(p => p.IsReachable))
        {
            BackgroundTask.RunNonBlocking(() => _productManagerStateMachine.GuardedFireAsync(ProductManagerStateTrigger.SelectedProductNoConnection),
                e => _logger.Warn(e, "Failed CheckConnectivity no available products"));
        }
        else if (_productManagerStateMachine.IsInState(ProductManagerState.ProductsUnavailable))
        {
            BackgroundTask.RunNonBlocking(() => _productManagerStateMachine.GuardedFireAsync(ProductManagerStateTrigger.ProductChangedToAvailable),
                e => _logger.Warn(e, "Failed CheckConnectivity all products unreachable state"));
        }
        else if (product == null)
        {
            BackgroundTask.RunNonBlocking(() => _productManagerStateMachine.GuardedFireAsync(ProductManagerStateTrigger.SelectedProductUnavailable),
                e => _logger.Warn(e, "Failed CheckConnectivity product == null"));
        }
        else if (product.IsReachable)
        {
            BackgroundTask.RunNonBlocking(() => _productManagerStateMachine.GuardedFireAsync(ProductManagerStateTrigger.ProductChangedToAvailable),
                e => _logger.Warn(e, "Failed CheckConnectivity product is reachable"));
        }
        else if (!product.IsReachable && product.Equals(ProductManager.SelectedProduct))
        {
            BackgroundTask.RunNonBlocking(() => _productManagerStateMachine.GuardedFireAsync(ProductManagerStateTrigger.SelectedProductUnreachable),
                e => _logger.Warn(e, "Failed CheckConnectivity selected product is not reachable"));
        }
    }

    private StateMachineWithTimeout<ProductManagerState, ProductManagerStateTrigger> CreateStateMachine()
    {
        var products = ProductManager.AllProducts;
        var selectedProduct = ProductManager.SelectedProduct;

        // The starting state comes from the current products. Example: two products, one of them
        // reachable, with an unreachable selected product, gives MultiroomNoSelectedProduct.
        var initialState = products.Count == 0 ?
            ProductManagerState.NoProducts :
            !products.Any(g => g.IsReachable) ?
                ProductManagerState.ProductsUnavailable :
                (selectedProduct == null) ?
                    ProductManagerState.SelectedProductOptional :
                    !selectedProduct.IsReachable ?
                        ProductManagerState.MultiroomNoSelectedProduct :
                        ProductManagerState.MultiroomSelectedProduct;

        var stateMachine = new StateMachineWithTimeout<ProductManagerState, ProductManagerStateTrigger>("ProductList",
                                               initialState,
                                               TimeSpan.FromSeconds(1));

        // MultiroomProducts serves only as a parent state. The zero-products and no-connection
        // transitions declared here apply to the four states configured as its substates.
        stateMachine.Configure(ProductManagerState.MultiroomProducts)
            .Permit(ProductManagerStateTrigger.ProductsListUpdatedWithZeroProducts, ProductManagerState.NoProducts)
            .Permit(ProductManagerStateTrigger.SelectedProductNoConnection, ProductManagerState.ProductsUnavailable);

        // Apart from the inherited transitions, the only way out of NoProducts is a non-empty
        // product list, which leads to SelectedProductOptional.
        stateMachine.Configure(ProductManagerState.NoProducts)
            .SubstateOf(ProductManagerState.MultiroomProducts)
            .Permit(ProductManagerStateTrigger.ProductsListUpdated, ProductManagerState.SelectedProductOptional);

        // Entering this state runs CheckSelectedProduct, which moves straight on to the reachable
        // or unreachable state when a product is selected. Reentry on ProductChangedToAvailable
        // runs that check again.
        stateMachine.Configure(ProductManagerState.SelectedProductOptional)
            .OnEntry(CheckSelectedProduct)
            .SubstateOf(ProductManagerState.MultiroomProducts)
            .PermitReentry(ProductManagerStateTrigger.ProductChangedToAvailable)
            .Permit(ProductManagerStateTrigger.SelectedProductUnreachable, ProductManagerState.MultiroomNoSelectedProduct)
            .Permit(ProductManagerStateTrigger.ProductsListUpdatedWithZeroProducts, ProductManagerState.NoProducts)
            .Permit(ProductManagerStateTrigger.SelectedProductReachable, ProductManagerState.MultiroomSelectedProduct);

        // ProductChangedToAvailable is ignored here, so connectivity checks on a selection that is
        // already reachable change nothing. Losing the selection falls back to
        // SelectedProductOptional.
        stateMachine.Configure(ProductManagerState.MultiroomSelectedProduct)
            .SubstateOf(ProductManagerState.MultiroomProducts)
            .Ignore(ProductManagerStateTrigger.ProductChangedToAvailable)
            .PermitReentry(ProductManagerStateTrigger.SelectedProductReachable)
            .Permit(ProductManagerStateTrigger.ProductsListUpdatedWithZeroProducts, ProductManagerState.NoProducts)
            .Permit(ProductManagerStateTrigger.SelectedProductUnavailable, ProductManagerState.SelectedProductOptional)
            .Permit(ProductManagerStateTrigger.SelectedProductUnreachable, ProductManagerState.MultiroomNoSelectedProduct);

        // ProductChangedToAvailable goes through SelectedProductOptional, so that state's entry
        // check chooses between the reachable and unreachable states.
        stateMachine.Configure(ProductManagerState.MultiroomNoSelectedProduct)
            .SubstateOf(ProductManagerState.MultiroomProducts)
            .PermitReentry(ProductManagerStateTrigger.SelectedProductUnreachable)
            .Permit(ProductManagerStateTrigger.ProductsListUpdatedWithZeroProducts, ProductManagerState.NoProducts)
            .Permit(ProductManagerStateTrigger.SelectedProductReachable, ProductManagerState.MultiroomSelectedProduct)
            .Permit(ProductManagerStateTrigger.ProductChangedToAvailable, ProductManagerState.SelectedProductOptional)
            .Permit(ProductManagerStateTrigger.SelectedProductUnavailable, ProductManagerState.SelectedProductOptional);

        // This is not a substate of MultiroomProducts, so it declares its own zero-products
        // transition and reenters when no-connection triggers repeat.
        stateMachine.Configure(ProductManagerState.ProductsUnavailable)
            .PermitReentry(ProductManagerStateTrigger.SelectedProductNoConnection)
            .Permit(ProductManagerStateTrigger.ProductsListUpdatedWithZeroProducts, ProductManagerState.NoProducts)
            .Permit(ProductManagerStateTrigger.SelectedProductReachable, ProductManagerState.MultiroomSelectedProduct)
            .Permit(ProductManagerStateTrigger.ProductChangedToAvailable, ProductManagerState.SelectedProductOptional);

        return stateMachine;
    }
}
