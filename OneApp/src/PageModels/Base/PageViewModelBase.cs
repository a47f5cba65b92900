using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models.DependencyInjection;
using OneApp.Logging;
using OneApp.Utilities.Loading;
using System.Text.Json;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Interfaces;
using SkiaSharp;
using OneApp.Strings;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Loading;
using OneApp.Core.Models.Constants;
using OneApp.Core.Models;
using System.Diagnostics;
using OneApp.Core.Models.Enums;

namespace OneApp.PageModels.Base;

/// <summary>
/// Page view model base is the base for all models used by the Xamarin shell navigation.
/// It exposes methods to get Page Title and animation to use when a page is navigated to.
/// </summary>
public abstract class PageViewModelBase : BindableViewModelBase
{
    /// <summary>
    /// Length above which a non-long title breaks into an attached debugger, for example a
    /// 26-character title.
    /// </summary>
    private const int MaxTitleCharactersForDebug = 25;

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(PageViewModelBase));

    private BackButtonTypesEnum _backButtonType;
    private PageLoadingState _currentPageLoadingState;
    private string _pageTitle;
    private List<NavigationItem> _rightNavigationItems;

    public PageViewModelBase()
    {
        // The loader is created and subscribed in the constructor, so loading state changes reach
        // CurrentPageLoadingState from the first moment; the handler is detached again in
        // OnViewFinalizedAsync.
        PageLoader = CreatePageLoadingManager();
    }

    public event EventHandler BackButtonTypeChanged;
    public event EventHandler RightNavigationItemsChanged;


    public virtual bool AllowWhatsNewOverlay => false;

    public virtual IconAppearence IconAppearance => IconAppearence.Legacy;

    /// <summary>
    /// Description from Navigationbar.cs, but can be changed:
    /// Default logic:
    /// !This value is reset is kept until another page sends a new back button type.
    /// !If the navigation back doesn't change then the back button type stays. If you are in modal it is the caller's responsibility to change the task.
    /// !Navigation will change the back button depending on the pages leaving and appearing.
    /// !Where leaving has priority over appearing if the leaving and appearing pages have different back button types
    /// To keep the default value this value should be overriden as (virtual property) (BackButtonTypesEnum?) null, instead of (abstract property) (BackButtonTypesEnum).
    /// </summary>
    public virtual BackButtonTypesEnum BackButtonType
    {
        get => _backButtonType;
        protected set
        {
            // The event fires only on a real change, so listeners are not told about repeated
            // assignments of the same type.
            if (_backButtonType != value)
            {
                _backButtonType = value;
                BackButtonTypeChanged?.Invoke(this, null);
            }
        }
    }

    public virtual bool FullScreenPage => false;

    public virtual bool HasMiniPlayer => false;

    public virtual bool HasTabbar => false;

    public virtual bool UseBottomSafeArea => true;

    /// <summary>
    /// Gets a value indicating whether the page is used as a modal. By default a ViewModel is appended when opening a view modal.
    /// Override this to true if you want to avoid that viewmodel will appended, for instance if a FullScreenPage is used as modal.
    /// Changing the value will affect from the next navigation.
    /// </summary>
    public virtual bool UsedAsModal => false;

    /// <summary>
    /// Shows the title in the navigation bar. Default will convert the first character to uppercase.
    /// To set custom title for iOS back button use this syntax in the Strings file:
    /// |PageTitleMyPage|Back title: Custom back title|My page title|
    /// The part before the "Back Title:" text will be shown as the back button title when navigating back to the page using the back button. The part after the "Back Title:" text will be the title of the page that is being navigated to.
    /// In case of listen now the feature stringssay:
    /// |PageTitleListenNow|Back title: For you|Listen now|
    /// </summary>
    public virtual string PageTitle
    {
        get => _pageTitle;
        protected set
        {
            // Assigning null throws unless FirstCharToUpper accepts a null receiver, since it is
            // called as an extension on value.
            _ = Set(ref _pageTitle, value.FirstCharToUpper());
            if (!LongTitleAllowed)
            {
                // The break happens only with a debugger attached, so release users never hit it;
                // it only flags titles too wide for the back button.
                if (_pageTitle?.Length > MaxTitleCharactersForDebug && Debugger.IsAttached)
                {
                    // The title is too long when the back button will display "Back" - this means that the back button will be way too wide.
                    // If you want to have a longer title, use this form:
                    // |PageTitleMyPage|Back title: Custom back title|My page title|
                    // The back title will be <= MaxTitleCharactersForDebug, while the visible title will be the third 'my page title'
                    Debugger.Break();
                }
            }
        }
    }

    public PageLoadingState CurrentPageLoadingState
    {
        get => _currentPageLoadingState;
        private set => Set(ref _currentPageLoadingState, value);
    }

    public bool IsPageLoading
    {
        get
        {
            // Loading state lives in PageLoader, not in a field here, so IsPageLoading and
            // CurrentPageLoadingState both follow the loader.
            return PageLoader.IsLoading;
        }
        protected set
        {
            PageLoader.SetLoadingState(value ? PageLoadingState.Load() : PageLoadingState.Stop());
        }
    }

    public List<NavigationItem> RightNavigationItems
    {
        get => _rightNavigationItems;
        // Replacing the list raises RightNavigationItemsChanged only when a different instance is
        // assigned; changing the existing list in place does not notify through this setter.
        set
        {
            if (Set(ref _rightNavigationItems, value))
            {
                RightNavigationItemsChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Clears the right navigation items for the page and triggers RightNavigationItemsChanged event.
    /// </summary>
    public void ClearRightNavigationItems()
    {
        // With no list there is nothing to clear, so no change event is raised.
        if (RightNavigationItems == null)
        {
            return;
        }
        RightNavigationItems?.Clear();
        RightNavigationItemsChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Adds a navigation item to the right side of the navigation bar.
    /// </summary>
    public void AddRightNavigationItem(NavigationItem navigationItem)
    {
        // The list is created on first use and then mutated in place; the event is raised by hand
        // because the setter does not notice in-place additions.
        RightNavigationItems ??= new List<NavigationItem>();

        // Duplicates are ignored with no event, so adding the same item twice shows it once.
        if (RightNavigationItems.Contains(navigationItem))
            return;

        RightNavigationItems.Add(navigationItem);
        RightNavigationItemsChanged?.Invoke(this, EventArgs.Empty);
    }

    protected virtual bool LongTitleAllowed { get; }

    protected IAppLoader PageLoader { get; }

    /// <summary>
    /// Sealed so that the loader handler is always detached; subclasses put their finalize logic in
    /// OnPageFinalizedAsync instead.
    /// </summary>
    protected sealed override async Task OnViewFinalizedAsync()
    {
        PageLoader.LoadingStateChanged -= PageLoadingStateChanged;

        await OnPageFinalizedAsync();
    }

    protected virtual Task OnPageFinalizedAsync()
    {
        return Task.FromResult(0);
    }

    protected void UpdateLoadingPageWithText(string title, string body = "")
    {
        PageLoader.UpdateText(title, body);
    }

    protected virtual void PageLoadingStateChanged(object sender, PageLoadingState loadingState)
    {
        CurrentPageLoadingState = loadingState;
    }

    protected TData ParseNavigationParameterOrThrow<TData>(IDictionary<string, string> parameters, string parameterKey)
    {
        var data = ParseNavigationParameter<TData>(parameters, parameterKey);
        if (data == null)
        {
            // Raised when the stored JSON deserializes to null, for example the literal "null"; a
            // missing key fails earlier in ParseNavigationParameter.
            throw new ArgumentNullException("Navigation parameter is null");
        }

        return data;
    }

    protected TData ParseNavigationParameter<TData>(IDictionary<string, string> parameters, string parameterKey)
    {
        try
        {
            // A missing key throws KeyNotFoundException and bad JSON throws JsonException; both
            // are logged and rethrown unchanged.
            return System.Text.Json.JsonSerializer.Deserialize<TData>(parameters[parameterKey]);
        }
        catch (Exception ex)
        {
            _logger.Debug(() => $"Error parsing parameter, ex: {ex.Message}");
            throw;
        }
    }

    private AppLoader CreatePageLoadingManager()
    {
        var pageLoader = new AppLoader();
        pageLoader.LoadingStateChanged += PageLoadingStateChanged;

        return pageLoader;
    }
}
