/*
 * Drives keep-alive for the earbuds themselves through one SyrotecSharedKeepAliveManager. It
 * supplies callbacks for the earbud product's keep-alive API, the support check and the debug
 * text, and forwards load, cleanup and the OTA and connection flags to it. Unlike the case
 * variant, its owner label is computed by DeveloperProductHelper, and its fallback accepts
 * pre-1.0.0 software from 0.51.0 on.
 */
using OneApp.Syrotec.Api;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Product;
using OneApp.SharedPlatforms.Developer;
using OneApp.SharedPlatforms.Interfaces;
using OneApp.SharedPortableAudio.Factories;
using OneApp.SharedPortableAudio.Managers;
using OneApp.Utilities.Helpers;

namespace OneApp.Syrotec.Managers.KeepAlive;

public class SyrotecKeepAliveManager : PortableAudioProductManagerBase, ISyrotecKeepAliveManager
{
    #region Private Fields

    private readonly ProductInfo _productInfo;
    private readonly SyrotecSharedKeepAliveManager _sharedKeepAliveManager;

    #endregion Private Fields

    #region Public Constructors

    public SyrotecKeepAliveManager(ProductInfo productInfo, IAppManagers appManagers)
    {
        _productInfo = productInfo;
        // The label is computed from the product with "earbuds" passed in, whereas the case
        // manager uses the fixed label "case".
        var ownerName = DeveloperProductHelper.GetDebuggingOwnerName(productInfo, "earbuds");
        _sharedKeepAliveManager = new SyrotecSharedKeepAliveManager(appManagers, productInfo?.Serial, GetKeepAliveApi, GetIsSupported, GetDebugInfo, ownerName);
    }

    #endregion Public Constructors

    #region Public Properties

    public bool IsSupported => GetIsSupported();
    public bool IsDoingOTA { get => _sharedKeepAliveManager.IsDoingOTA; set => _sharedKeepAliveManager.IsDoingOTA = value; }
    public bool IsProductConnected { get => _sharedKeepAliveManager.IsProductConnected; set => _sharedKeepAliveManager.IsProductConnected = value; }

    #endregion Public Properties

    #region Private Properties

    private bool IsDevelopmentVersion => _productInfo?.ProductSoftwareVersion() < new Version(1, 0, 0);

    #endregion Private Properties

    #region Interface Methods - To be implemented by inheritors.

    #region Implementation - PortableAudioProductManagerBase Members

    protected override Task InitAsync()
    {
        // Nothing is prepared asynchronously; the setup happens in OnLoad through the shared
        // manager.
        return Task.CompletedTask;
    }

    protected override void OnLoad()
    {
        // The shared manager loads before the base class's OnLoad, and CleanUp reverses this by
        // cleaning the shared manager first.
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
        return (PortableProduct as SyrotecPortableAudioProduct)?.KeepAliveApi;
    }

    private bool GetIsSupported()
    {
        var productType = PortableAudioProductTypeFactory.GetByProductInfo(_productInfo);

        if (productType?.Capabilities.PortableAudioCapabilities.SupportsKeepAlive.Invoke(_productInfo?.ProductSoftwareVersion() ?? new Version(0, 0, 0)) != true)
        {
            // When the capability check fails, versions from 0.51.0 up to but excluding 1.0.0
            // still count as supported. For example, 0.60.0 is below 1.0.0 and at least 0.51.0, so
            // it gives true. 0.40.0 fails the lower bound and 1.2.0 fails IsDevelopmentVersion, so
            // both give false.
            return IsDevelopmentVersion == true && _productInfo?.ProductSoftwareVersion() >= new Version(0, 51, 0);
        }

        return true;
    }

    private string GetDebugInfo()
    {
        return $"Device: {_productInfo?.FriendlyName}, Version: {_productInfo?.ProductSoftwareVersion().ConvertVersionToString(3)}";
    }
    #endregion Private Methods
}
