/*
 * Holds the visibility flags for the parts of the main overlay: mini player, tab bar, bottom safe
 * area, full screen and loading screen. It also owns the impersonation time control. Loading and
 * unloading are passed on to that child before the base class handles them. SetContentSize is the
 * single call that sets the four layout flags together.
 */
using System.Threading.Tasks;
using OneApp.Application.Interfaces.Managers;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Interfaces;
using OneApp.PageModels.Base;
using OneApp.PageModels.Base.ViewModels;

namespace OneApp.ViewModels.MasterPageComponents;

internal class OverlayViewModel : BindableViewModelBase
{
    private bool _isMiniPlayerVisible;

    private bool _isTabbarVisible;

    private bool _fullScreen;
    private bool _isLoading;
    private string _loadingScreenText;

    /// <summary>
    /// Starts true, while SetContentSize defaults it to false. The first call without that argument
    /// turns the safe area off.
    /// </summary>
    private bool _useBottomSafeArea = true;

    public OverlayViewModel(IProductManager productManager, IAuthenticationManager authenticationManager, IImpersonationManager impersonationManager, ISheetManager sheetManager)
    {
        ProductManager = productManager;
        ImpersonationTimeControlModel = new ImpersonationTimeControlViewModel(
            impersonationManager,
            authenticationManager,
            sheetManager);
    }

    public bool IsMiniPlayerVisible
    {
        get => _isMiniPlayerVisible;
        set => Set(ref _isMiniPlayerVisible, value);
    }

    public bool IsTabbarVisible
    {
        get => _isTabbarVisible;
        set => Set(ref _isTabbarVisible, value);
    }

    public bool UseBottomSafeArea
    {
        get => _useBottomSafeArea;
        set => Set(ref _useBottomSafeArea, value);
    }

    public bool FullScreen
    {
        get => _fullScreen;
        set => Set(ref _fullScreen, value);
    }

    public bool IsLoading
    {
        get => _isLoading;
        set => Set(ref _isLoading, value);
    }

    public string LoadingScreenText
    {
        get => _loadingScreenText;
        set => Set(ref _loadingScreenText, value);
    }

    public ImpersonationTimeControlViewModel ImpersonationTimeControlModel { get; }
    public IProductManager ProductManager { get; }

    protected override async Task OnLoadAsync()
    {
        await ImpersonationTimeControlModel.LoadAsync();
        await base.OnLoadAsync();
    }

    protected override async Task OnUnloadAsync()
    {
        await ImpersonationTimeControlModel.UnloadAsync();
        await base.OnUnloadAsync();
    }


    public void SetContentSize(bool usePlayer = false, bool useTabbar = false,
        bool useBottomSafeArea = false, bool fullScreen = false)
    {
        // A missing product manager, a missing selected product or a disconnected product all
        // count as not connected.
        var isProductConnected = ProductManager?.SelectedProduct?.IsConnected ?? false;

        _useBottomSafeArea = useBottomSafeArea;
        // The mini player needs both the request and a connected product. For example,
        // SetContentSize(usePlayer: true) with a disconnected product leaves it hidden.
        _isMiniPlayerVisible = usePlayer && isProductConnected;
        // Every argument defaults to false. Any flag left out of a call is switched off, not kept.
        _isTabbarVisible = useTabbar;
        _fullScreen = fullScreen;

        // Fields were written directly, so a notification is raised for each flag.
        RaisePropertyChanged(nameof(IsMiniPlayerVisible));
        RaisePropertyChanged(nameof(IsTabbarVisible));
        RaisePropertyChanged(nameof(UseBottomSafeArea));
        RaisePropertyChanged(nameof(FullScreen));
    }
}
