/*
 * Base class for content pages driven by a page view model. The constructor binds the model, the
 * title and the navigation bar settings. The sealed OnAppearing and OnDisappearing subscribe and
 * unsubscribe model and shared-overlay events, call the virtual view hooks, and start the model's
 * load and unload work without waiting for it. SetParameters computes the safe-area insets before
 * passing navigation parameters to the model. While a setup flow carries parameters, a back press
 * opens the model's exit warning instead of navigating, and toolbar items are rebuilt from the
 * model's right navigation items on each appearing and whenever that list changes.
 */
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Events;
using OneApp.Core.Models.Common.Menus;
using OneApp.Layouts.Archetypes;
using OneApp.Layouts.Archetypes.Interfaces;
using OneApp.Layouts.Models;
using OneApp.PageModels;
using OneApp.PageModels.Base;
using OneApp.Utilities.Threading;
using OneApp.Logging;
using OneApp.Core.Models.Images;
using OneApp.Controls.Platforms.Android;
using OneApp.Controls.Helpers;
using OneApp.Styles;
using OneApp.Controls.FontImages;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Core.Models.FontImage;
using FFImageLoading.Maui;
using NavigationPage = Microsoft.Maui.Controls.NavigationPage;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.Views.Tabbars;
using CommunityToolkit.Maui.Views;
using OneApp.Controls.Views.Bottombars;

namespace OneApp.Pages
{
    public abstract class BasePage : ContentPage
    {
        private readonly ILogger _logger;
        /// <summary>
        /// Set once in the constructor and also used as the BindingContext, so this page's bindings
        /// and the model's events refer to the same object.
        /// </summary>
        private readonly PageViewModelBase _pageModel;

        /// <summary>
        /// Used to override the navigation bar on per page basis.
        /// </summary>
        public virtual bool HasNavigationBar { get; set; } = true;

        /// <summary>
        /// True unless the model is a setup model whose conductor carries parameters; it is fixed
        /// at construction because the property has no setter.
        /// </summary>
        public bool SwipeEnabled { get; } = true;

        public BasePage(PageViewModelBase pagePageModelBase)
        {
            _logger = LoggerFactory.CreateLogger(GetType().Name);

            _pageModel = pagePageModelBase;
            // Gives the model a command that runs this page's OnInitialized hook, so the model
            // decides when initialization fires.
            _pageModel.OnInitializedCommand = new Command(OnInitialized);
            BindingContext = _pageModel;

            HideSoftInputOnTapped = true;

            if (_pageModel is SetupBindableViewModelBase setupBindableViewModelBase)
            {
                // Example: a setup flow with parameters set gives false, while a null conductor or
                // null parameters gives true.
                SwipeEnabled = setupBindableViewModelBase.SetupConductor?.Parameters == null;
            }

            // The title follows the model's PageTitle through the binding context set above.
            SetBinding(TitleProperty, new Binding(nameof(PageViewModelBase.PageTitle)));

            // On iOS the content is not inset for the safe area, and the navigation bar always
            // shows the large title.
            On<iOS>().SetUseSafeArea(false);
            On<iOS>().SetLargeTitleDisplay(LargeTitleDisplayMode.Always);

            // HasNavigationBar is read here, during base construction, so its value at that moment
            // decides whether the bar is shown.
            NavigationPage.SetHasNavigationBar(this, HasNavigationBar);
            // The back button shows for every back button type except Disabled;
            // PageModelOnBackButtonTypeChanged reapplies this rule when the type changes.
            NavigationPage.SetHasBackButton(this, _pageModel.BackButtonType != BackButtonTypesEnum.Disabled);
            // An empty back title leaves the back button with no text.
            NavigationPage.SetBackButtonTitle(this, string.Empty);
        }

        /// <summary>
        /// Used to customize filter result parameter on android platform.
        /// </summary>
        public virtual bool AndroidAdjustResize { get; }

        public bool HasDarkNavigation { get; set; }

        public bool DisablePopGesture { get; set; }

        public virtual bool LightStatusBar { get; }

        /// <summary>
        /// Filled by SetSafeareaInsets, so it stays null until SetParameters or a direct call to
        /// that method has run.
        /// </summary>
        protected Thickness? SafeAreas { get; private set; }
        protected int? NavigationBarHeight { get; private set; }

        public void SetParameters(IDictionary<string, string> parameters)
        {
            SetSafeareaInsets();
            // A null parameter set is replaced by an empty dictionary so the model always receives
            // a collection; this method returns before the model finishes.
            BackgroundTask.RunNonBlocking(_pageModel.SetParametersAsync(parameters ?? new Dictionary<string, string>()), false);
        }

        /// <summary>
        /// Lets code outside the page run the back-press logic below, including the setup exit
        /// warning, and learn whether the press was handled.
        /// </summary>
        public bool CheckBackButtonPressed()
        {
            return OnBackButtonPressed();
        }

        protected virtual void OnEnteringForeground_iOSOnly()
        {
            BackgroundTask.RunNonBlocking(_pageModel?.LoadAsync());
        }

        protected virtual void OnGoingToBackground_iOSOnly()
        {
            _logger.Info("App went to background");
            BackgroundTask.RunNonBlocking(_pageModel?.UnloadAsync());
        }

        protected virtual void OnInitialized() { }

        protected override bool OnBackButtonPressed()
        {
            if (_pageModel is SetupBindableViewModelBase setupBindableViewModelBase)
            {
                // The press is consumed only during a setup flow with parameters and a back button
                // type other than Popup: the exit warning starts and returning true stops
                // navigation. Every other case falls through to the default handling.
                if (setupBindableViewModelBase.SetupConductor?.Parameters != null &&
                    _pageModel.BackButtonType != BackButtonTypesEnum.Popup)
                {
                    BackgroundTask.RunNonBlocking(setupBindableViewModelBase.ShowExitWarningDialogAsync());

                    return true;
                }
            }

            return base.OnBackButtonPressed();
        }

        protected virtual void OnViewLoading() { }

        protected virtual void OnViewLoadedAndVisible() { }

        protected virtual void OnViewUnloading() { }

        //for mobile devices that have differences in safeArea height, should be called after SetSafeAreaInsets (we need to have safe area height before calling this)
        protected virtual void OnAdjustSafeLayoutIfNeeded(Thickness safeAreaInsets, double navigationBarHeight) { }

        protected override void OnParentSet()
        {
            base.OnParentSet();
        }

        /// <summary>
        /// Derived pages cannot override this; they hook in through OnViewLoading and
        /// OnViewLoadedAndVisible.
        /// </summary>
        protected sealed override void OnAppearing()
        {
            _logger.Info("Appearing");

            // Modal models skip the overlay content size and the model event subscriptions, but
            // the overlay handlers below are attached either way.
            if (_pageModel != null && !_pageModel.UsedAsModal)
            {
                OverlayView.Instance.OverlayViewModel.SetContentSize(_pageModel.HasMiniPlayer, _pageModel.HasTabbar, _pageModel.UseBottomSafeArea, _pageModel.FullScreenPage);
                _pageModel.BackButtonTypeChanged += PageModelOnBackButtonTypeChanged;
                _pageModel.RightNavigationItemsChanged += PageModel_RightNavigationItemsChanged;

            }
            // These handlers are added on every appearing and removed on disappearing, on the
            // shared overlay instance.
            OverlayView.Instance.PlayerVisibilityChanged += OverlayOnPlayerVisibilityChanged;

            OverlayView.Instance.SheetVisibilityChanged += OverlayOnSheetVisibilityChanged;

            // Both hooks run synchronously before the model load starts, and the load itself is
            // not awaited.
            OnViewLoading();
            OnViewLoadedAndVisible();
            BackgroundTask.RunNonBlocking(_pageModel?.LoadAsync());

            // Rebuilt on every appearing because OnDisappearing drops the
            // RightNavigationItemsChanged subscription, so changes made while the page is hidden
            // are picked up only here.
            SetMenuActions();
        }

        protected sealed override void OnDisappearing()
        {
            _logger.Info("Disappearing");

            // Derived pages get OnViewUnloading before any handler is removed or the model is
            // unloaded.
            OnViewUnloading();

            _pageModel.BackButtonTypeChanged -= PageModelOnBackButtonTypeChanged;
            _pageModel.RightNavigationItemsChanged -= PageModel_RightNavigationItemsChanged;

            OverlayView.Instance.PlayerVisibilityChanged -= OverlayOnPlayerVisibilityChanged;
            OverlayView.Instance.SheetVisibilityChanged -= OverlayOnSheetVisibilityChanged;

            // Unload starts before ViewFinalizedAsync; neither is awaited, so the two may overlap.
            BackgroundTask.RunNonBlocking(_pageModel?.UnloadAsync());

            BackgroundTask.RunNonBlocking(_pageModel?.ViewFinalizedAsync(), false);
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
        }

        protected void SetPageEnabled(bool isEnabled)
        {
            // Marshalled to the main thread so background work can call it; a disabled page is
            // drawn at half opacity and ignores input.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                Opacity = isEnabled ? 1 : 0.5;
                InputTransparent = !isEnabled;
            });
        }

        /// <summary>
        ///  In some pages there can be need to change some safe area behaviour, like add additional bottom padding.
        /// For example simple guess payment requires additional padding, the pay page has transparent navigation bar.
        /// </summary>
        public void SetSafeareaInsets()
        {
            // Example: a 24 dp status bar and a 48 dp bottom bar give Thickness(0, 24, 0, 48),
            // which derived pages receive along with the bar height of 56.
            var safeAreaInsets = SetSafeAreaInsets();

            var navBarHeight = 56; ///Android default Toolbar height
            NavigationBarHeight = navBarHeight;
            OnAdjustSafeLayoutIfNeeded(safeAreaInsets, navBarHeight);
        }

        private Thickness SetSafeAreaInsets()
        {
            // The status bar height becomes the top inset and the bottom bar height the bottom
            // inset, both in dp from the Android window properties; left and right stay 0.
            SafeAreas = new Thickness(0, AndroidWindowProperties.StatusBarHeightDP, 0, AndroidWindowProperties.BottomBarHeightDP);
            // SafeAreas was assigned on the line above, so the zero-thickness fallback is not
            // reached.
            return SafeAreas ?? new Thickness(0);
        }

        private void PageModel_RightNavigationItemsChanged(object sender, EventArgs e)
        {
            SetMenuActions();
        }

        private void OverlayOnPlayerVisibilityChanged(object sender, bool isPlayerOpen)
        {
            // Passes the overlay's visibility to the accessibility helper for this page's content,
            // so the content's accessibility state follows the player opening and closing; the
            // sheet handler below does the same.
            AccessibilityHelper.DisableBackgroundContent(Content, isPlayerOpen, true);
        }

        private void OverlayOnSheetVisibilityChanged(object sender, bool isSheetVisible)
        {
            AccessibilityHelper.DisableBackgroundContent(Content, isSheetVisible, true);
        }

        private void PageModelOnBackButtonTypeChanged(object sender, EventArgs e)
        {
            NavigationPage.SetHasBackButton(this, _pageModel.BackButtonType != BackButtonTypesEnum.Disabled);
            NavigationPage.SetBackButtonTitle(this, string.Empty);
        }

        private void SetMenuActions()
        {
            // Clearing first keeps repeated calls from adding duplicate items.
            ToolbarItems.Clear();

            if (_pageModel.RightNavigationItems != null)
            {
                foreach (var item in _pageModel.RightNavigationItems)
                {
                    ImageSource imageSource = null;

                    // An item with a bitmap image uses it and ignores any font image; an item with
                    // neither gets a null icon and only its bound title.
                    if (item?.Image != null)
                    {
                        var imageType = item.Image.Value;
                        imageSource = imageType.GetImageSource();
                    }
                    else if (item?.FontImage != null)
                    {
                        imageSource = new FontImageSource
                        {
                            Glyph = FontImageHelper.GetImageString(item.FontImage.Value),
                            FontFamily = "RalvinexIcons",
                            Size = 24,
                            Color = RalvinexColors.Black
                        };
                    }

                    var toolbarItem = new ToolbarItem
                    {
                        IconImageSource = imageSource,
                    };

                    // The item becomes the binding context, so the toolbar item reads its Title
                    // and Command from that item.
                    toolbarItem.SetBinding(MenuItem.TextProperty, new Binding(nameof(NavigationItem.Title)));
                    toolbarItem.SetBinding(MenuItem.CommandProperty, new Binding(nameof(NavigationItem.Command)));
                    toolbarItem.BindingContext = item;

                    // Description and name both use the readable text of the font image; items
                    // without a font image get empty strings.
                    AccessibilityHelper.SetDescription(toolbarItem,
                        item?.FontImage != null ? FontImageHelper.GetReadableFontImageString(item.FontImage.Value) : string.Empty);

                    AccessibilityHelper.SetName(toolbarItem,
                        item?.FontImage != null ? FontImageHelper.GetReadableFontImageString(item.FontImage.Value) : string.Empty);

                    ToolbarItems.Add(toolbarItem);
                }
            }
        }
    }
}
