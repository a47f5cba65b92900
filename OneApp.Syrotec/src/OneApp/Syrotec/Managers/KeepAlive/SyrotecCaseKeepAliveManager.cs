/*
 * Adapts the shared keep-alive logic to a product's charging case. It builds one
 * SyrotecSharedKeepAliveManager and hands it callbacks for the case's keep-alive API, the support
 * check and the debug text, plus the label "case". Load, cleanup and the OTA and connection flags
 * are forwarded to that shared manager. Support comes from the product type's keep-alive
 * capability for the current software version, with a version-based fallback.
 */
using OneApp.Syrotec.Api;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Product;
using OneApp.SharedPlatforms.Interfaces;
using OneApp.SharedPortableAudio.Factories;
using OneApp.SharedPortableAudio.Managers.Case;

namespace OneApp.Syrotec.Managers.KeepAlive;

public class SyrotecCaseKeepAliveManager : ProductCaseManagerBase, ISyrotecKeepAliveManager
{
    #region Private Fields

    private readonly ProductInfo _productInfo;
    private readonly SyrotecSharedKeepAliveManager _sharedKeepAliveManager;

    #endregion Private Fields

    #region Public Constructors

    public SyrotecCaseKeepAliveManager(ProductInfo productInfo, IAppManagers appManagers)
    {
        _productInfo = productInfo;
        // The three methods go in as delegates, so each call from the shared manager re-reads the
        // current case product and version rather than values fixed here; a null productInfo
        // passes a null serial.
        _sharedKeepAliveManager = new SyrotecSharedKeepAliveManager(appManagers, productInfo?.Serial, GetKeepAliveApi, GetIsSupported, GetDebugInfo, "case");
    }

    #endregion Public Constructors

    #region Public Properties

    public bool IsSupported => GetIsSupported();
    /// <summary>
    /// These properties keep no state of their own, because both flags live in the shared manager
    /// and reads and writes here go to that one instance.
    /// </summary>
    public bool IsDoingOTA { get => _sharedKeepAliveManager.IsDoingOTA; set => _sharedKeepAliveManager.IsDoingOTA = value; }
    public bool IsProductConnected { get => _sharedKeepAliveManager.IsProductConnected; set => _sharedKeepAliveManager.IsProductConnected = value; }

    #endregion Public Properties

    #region Private Properties

    private bool IsDevelopmentVersion => _productInfo?.ProductSoftwareVersion() < new Version(0, 110, 0);

    #endregion Private Properties

    #region Interface Methods - To be implemented by inheritors.

    #region Implementation - PortableAudioProductManagerBase Members

    protected override void OnLoad()
    {
        _sharedKeepAliveManager.Load();
        base.OnLoad();
    }

    protected override void CleanUp()
    {
        _sharedKeepAliveManager.CleanUp();
        base.CleanUp();
    }

    #endregion Implementation - PortableAudioProductManagerBase Members

    #endregion Interface Methods - To be implemented by inheritors.

    #region Private Methods

    private KeepAliveApi GetKeepAliveApi()
    {
        // Yields null when no product is attached or it is not a SyrotecCaseBleProduct.
        return (RalvinexCaseBleProduct as SyrotecCaseBleProduct)?.KeepAliveApi;
    }

    private bool GetIsSupported()
    {
        var productType = PortableAudioProductTypeFactory.GetByProductInfo(_productInfo);

        // A missing software version is checked as 0.0.0, and an unknown product type makes the
        // comparison differ from true, so control drops to the fallback.
        if (productType?.Capabilities.PortableAudioCapabilities.SupportsKeepAlive.Invoke(_productInfo?.ProductSoftwareVersion() ?? new Version(0, 0, 0)) != true)
        {
            return IsDevelopmentVersion == true && _productInfo?.ProductSoftwareVersion() >= new Version(0, 110, 0);
        }

        return true;
    }

    private string GetDebugInfo()
    {
        return $"Device: {_productInfo?.FriendlyName} case, Version: {_productInfo?.CaseSoftwareVersion ?? "no case software version"}";
    }
    #endregion Private Methods
}
