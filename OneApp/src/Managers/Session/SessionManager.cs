/*
 * Holds per-session state: the DSP filter chosen for each product type during setup, serials for
 * which the new-product prompt is suppressed, and the current update and personalized-feed
 * sessions. The constructor builds a fresh session and then subscribes to sign-out messages. Each
 * sign-out rebuilds all of this state, so no choice survives a sign-out.
 */
using OneApp.Syrotec.Managers.Session;
using OneApp.Application.Interfaces.Managers;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Session;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.SharedPortableAudio.Interfaces.DFU;

namespace OneApp.Managers.Session;

public class SessionManager : ISessionManager
{
    private readonly Lazy<ITinyMessengerHub> _tinyMessengerHub;
    private readonly Lazy<IFirmwareUpdateFactory> _firmwareUpdateFactory;
    private readonly Lazy<IProductManager> _productManager;
    private readonly Lazy<IProductList> _productList;
    private readonly Lazy<IAccountManager> _accountManager;
    private readonly Lazy<IStorageService> _storageService;
    private readonly Lazy<INotificationManager> _notificationManager;
    private readonly Lazy<ICaseManager> _caseManager;
    /// <summary>
    /// Assigned by StartOrRestart, which the constructor calls before any method can read it.
    /// </summary>
    private OneApp.Syrotec.Managers.Session.Session _currentSession = null!;

    public SessionManager(Lazy<IFirmwareUpdateFactory> firmwareUpdateFactory, Lazy<IProductManager> productManager, Lazy<IProductList> productList, Lazy<ITinyMessengerHub> tinyMessengerHub, Lazy<IAccountManager> accountManager, Lazy<IStorageService> storageService, Lazy<INotificationManager> notificationManager, Lazy<ICaseManager> caseManager)
    {
        _firmwareUpdateFactory = firmwareUpdateFactory;
        _productManager = productManager;
        _tinyMessengerHub = tinyMessengerHub;
        _productList = productList;
        _accountManager = accountManager;
        _storageService = storageService;
        _notificationManager = notificationManager;
        _caseManager = caseManager;
        // The session and sub-sessions exist before the subscription is made, so a sign-out
        // message always finds a session to replace.
        StartOrRestart();
        SubscribeToMessages();
    }

    public IUpdateSession UpdateSession { get; private set; } = null!;

    public PersonalizedFeedSession PersonalizedFeedSession { get; private set; } = null!;

    private ITinyMessengerHub TinyMessengerHub => _tinyMessengerHub.Value;

    /// <summary>
    /// Product types that were never set return None.
    /// </summary>
    public SoundDspFilterType GetSelectedSoundDspFilterType(ProductType productType)
    {
        if (_currentSession.DspFilterInSetupDict.ContainsKey(productType))
        {
            return _currentSession.DspFilterInSetupDict[productType];
        }

        return SoundDspFilterType.None;
    }

    /// <summary>
    /// This adds or overwrites, so the last choice for each product type wins.
    /// </summary>
    public void SetSelectedSoundDspFilterType(ProductType productType, SoundDspFilterType soundDspFilterType)
    {
        if (_currentSession.DspFilterInSetupDict.ContainsKey(productType))
        {
            _currentSession.DspFilterInSetupDict[productType] = soundDspFilterType;
        }
        else
        {
            _currentSession.DspFilterInSetupDict.Add(productType, soundDspFilterType);
        }
    }

    /// <summary>
    /// A product type that is absent is ignored.
    /// </summary>
    public void RemoveSoundDspFilterType(ProductType productType)
    {
        if (_currentSession.DspFilterInSetupDict.ContainsKey(productType))
        {
            _currentSession.DspFilterInSetupDict.Remove(productType);
        }
    }

    /// <summary>
    /// The Contains check keeps each serial in the collection at most once.
    /// </summary>
    public void DontShowNewProductFor(string serial)
    {
        if (_currentSession.SerialsOfProductsNotToShowNewProductFor.Contains(serial))
        {
            return;
        }

        _currentSession.SerialsOfProductsNotToShowNewProductFor.Add(serial);
    }

    public bool ShouldNotShowNewProductFor(string serial)
    {
        return _currentSession.SerialsOfProductsNotToShowNewProductFor.Contains(serial);
    }

    private void SubscribeToMessages()
    {
        TinyMessengerHub.Subscribe<SignedOutMessage>(OnSignedOut);
    }

    private void StartOrRestart()
    {
        _currentSession = new OneApp.Syrotec.Managers.Session.Session();

        // On the first call UpdateSession is still null, so nothing is disposed. Later calls
        // dispose the previous update session before replacing it.
        UpdateSession?.Dispose();
        UpdateSession = new UpdateSession(_productManager, _productList, _accountManager, _caseManager);
        PersonalizedFeedSession = null!;
        PersonalizedFeedSession = new PersonalizedFeedSession(_notificationManager, _storageService);
    }

    /// <summary>
    /// Sign-out discards all session state, including DSP choices and suppressed serials.
    /// </summary>
    private void OnSignedOut(SignedOutMessage message)
    {
        StartOrRestart();
    }
}
