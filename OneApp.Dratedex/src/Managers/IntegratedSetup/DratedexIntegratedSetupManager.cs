/*
 * Tracks whether a product belongs to an integrated setup and which role it plays there. The
 * manager keeps the latest IntegratedSetupInfo and subscribes to its Updated event. It raises
 * IntegratedSetupChanged both when the info object is replaced and when the current one reports an
 * update. The partner product is resolved through the product list by Jabber ID, choosing the
 * slave or master ID according to this product's role.
 */
using System;
using OneApp.Core.Models.IntegratedSetup;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Product;
using OneApp.Core.Interfaces;
using OneApp.Logging;
using OneApp.Utilities.Extensions;

namespace OneApp.Dratedex.Managers.IntegratedSetup;

public class DratedexIntegratedSetupManager : IProductIntegratedSetupManager
{
    private readonly ProductInfo _productInfo;
    private readonly ProductType _productType;
    private readonly IProductList _resolver;
    private IntegratedSetupInfo _integratedSetupInfo;
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("DratedexIntegratedSetupManager");

    public DratedexIntegratedSetupManager(ProductInfo productInfo, ProductType productType, IProductList resolver)
    {
        _productInfo = productInfo;
        _productType = productType;
        _resolver = resolver.ThrowIfParameterIsNull(nameof(resolver));
    }
    
    public event EventHandler IntegratedSetupChanged;

    /// <summary>
    /// All three role checks are false until SetIntegratedSetupInfo has stored an info object.
    /// </summary>
    public bool IsPartOfIntegratedSetup => _integratedSetupInfo?.IsPartOfIntegratedSetup == true;
    public bool IsIntegratedSetupMaster => _integratedSetupInfo?.IsIntegratedMaster(_productInfo) == true;
    public bool IsIntegratedSetupSlave => _integratedSetupInfo?.IsIntegratedSlave(_productInfo) == true;
    /// <summary>
    /// Only a slave whose product type is flagged to hide when slave is kept off the home page. For
    /// example, a slave with that flag true gives false, and a master gives true regardless of the
    /// flag.
    /// </summary>
    public bool CanBeShownOnHomePage => !IsIntegratedSetupSlave ||
                                        _productType.Capabilities.TypeCapabilities.HideWhenSlaveInIntegratedSetup == false;

    public IProduct GetIntegratedWithProduct()
    {
        _logger.Debug(() => $"_integrated setup is null: {_integratedSetupInfo != null}");
        if (_integratedSetupInfo != null)
        {
            // The master check comes first, so if both role checks could hold for this product,
            // the slave's ID is resolved.
            if (_integratedSetupInfo.IsIntegratedMaster(_productInfo))
            {
                _logger?.Debug(() => "_integrated IsIntegratedMaster: " + _productInfo?.FriendlyName);
                // A missing partner ID is passed on as an empty string rather than null.
                return _resolver.ResolveByJabberId(_integratedSetupInfo.SlaveJid ?? string.Empty);
            }

            if (_integratedSetupInfo.IsIntegratedSlave(_productInfo))
            {
                _logger.Debug(() => "_integrated IsIntegratedSlave: " + _productInfo?.FriendlyName);
                return _resolver?.ResolveByJabberId(_integratedSetupInfo.MasterJid ?? string.Empty);
            }
        }

        return null;
    }

    public bool SetIntegratedSetupInfo(IntegratedSetupInfo integratedSetupInfo)
    {
        _logger.Debug(() => $"_integrated setup is null: {_integratedSetupInfo != null}");
        // Null input is ignored and the current info, with its subscription, is kept.
        if (integratedSetupInfo != null)
        {
            // An equal info object returns false without raising the event, so repeated identical
            // pushes do not notify subscribers.
            if (integratedSetupInfo.Equals(_integratedSetupInfo))
            {
                return false;
            }

            if (_integratedSetupInfo != null)
            {
                // The handler is removed from the old instance before the swap, so updates from a
                // replaced info no longer raise IntegratedSetupChanged.
                _integratedSetupInfo.Updated -= OnIntegratedSetupChanged;
            }

            _integratedSetupInfo = integratedSetupInfo;
            _integratedSetupInfo.Updated += OnIntegratedSetupChanged;

            _logger?.Debug(() => "updated _integratedSetupInfo");
            IntegratedSetupChanged?.Invoke(this, EventArgs.Empty);
            return true;
        }

        return false;
    }
    
    /// <summary>
    /// Shows "None" until an info object has been set.
    /// </summary>
    public override string ToString() => _integratedSetupInfo?.ToString() ?? "None";

    private void OnIntegratedSetupChanged(object sender, EventArgs e)
    {
        _logger.Debug(() => "triggered update to _integratedSetupInfo");
        IntegratedSetupChanged?.Invoke(this, EventArgs.Empty);
    }
}
