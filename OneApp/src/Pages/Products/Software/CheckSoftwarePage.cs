/*
 * Builds the software-check screen from a CheckSoftwarePageModel once the page is loaded and
 * visible. A scroll view replaces Container and holds one vertical stack with the product image, a
 * notification dialog, the product name, the version, a "what's new" block, a loading spinner and
 * a group of setting cells. Each piece reads a sub-view-model from the page model. Depending on
 * the control, that happens through AttachViewModel, a constructor argument or BindingContext. The
 * model's values are read only while the layout is being built.
 */
using FFImageLoading.Maui;
using OneApp.Controls.Views.Actions;
using OneApp.Controls.Views.Common;
using OneApp.Controls.Views.Dialogs;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Styles;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.Products.Software;
using OneApp.Styles;
using OneApp.Controls.Converters;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.LoadingSpinners;
using OneApp.Controls.Views.ListItems;

namespace OneApp.Pages.Products.Software
{
    /// <summary>
    /// Keeps its own reference to the page model it passes to the base class, so the builder
    /// methods below can reach the model's sub-view-models.
    /// </summary>
    public class CheckSoftwarePage : FixedArchetype
    {
        /// <summary>
        /// Used only as the image's HeightRequest; no width is requested, and the image is centred
        /// horizontally.
        /// </summary>
        private const int ProductImageSize = 180;

        private readonly CheckSoftwarePageModel _model;

        public CheckSoftwarePage(CheckSoftwarePageModel model) : base(model)
        {
            _model = model;
        }

        /// <summary>
        /// The layout is built on first load and visibility rather than in the constructor, so the
        /// model's values are read at that point.
        /// </summary>
        protected override void OnViewLoadedAndVisible()
        {
            base.OnViewLoadedAndVisible();
            // Each call replaces Container with a freshly built scroll view, so a repeated load
            // rebuilds the whole layout.
            SetupUIElements();
        }
        
        /// <summary>
        /// Container points to the new scroll view before the view has content; the content is then
        /// added to that same instance, so it still appears.
        /// </summary>
        private void SetupUIElements()
        {
            var scrollView = new ScrollView() { VerticalScrollBarVisibility = ScrollBarVisibility.Never };
            Container = scrollView;

            SetupContentUIElements(scrollView);
        }

        /// <summary>
        /// The order of the Add calls sets the top-to-bottom order on screen, and Spacing 0 means
        /// the gaps come only from each child's margin.
        /// </summary>
        private void SetupContentUIElements(ScrollView scrollView)
        {
            var stackLayout = new StackLayout() { Spacing = 0 };
            scrollView.Content = stackLayout;

            // If Product is null, the null-conditional passes a null ProductInfo instead of
            // throwing.
            var productImage = new CustomImage()
            {
                HeightRequest = ProductImageSize,
                HorizontalOptions = LayoutOptions.Center,
                ProductInfo = _model.Product?.ProductInfo,
                ProductImage = _model.SoftwareProductImageType
            };
            
            stackLayout.Children.Add(productImage);
            
            var heroDialog = new HeroDialogView();
            heroDialog.AttachViewModel(_model.RequirementsNotificationVM);

            stackLayout.Children.Add(heroDialog);

            var productName = new B12Label { Margin = new Thickness(SharedDimens.Spacing16, 0) };
            productName.AttachViewModel(_model.ProductNameVM);
            
            stackLayout.Children.Add(productName);

            // Unlike the labels above, which call AttachViewModel after construction, this view
            // takes its view-model as a constructor argument.
            var versionLabel = new VersionLabelView(_model.VersionLabelVM)
            {
                Margin = new Thickness(SharedDimens.Spacing16, 0) 
            };
            
            stackLayout.Children.Add(versionLabel);

            var whatsNewView = CreateWhatsNewView();
            stackLayout.Children.Add(whatsNewView);

            var progressBarView = CreateCheckingForUpdatedView();
            var progressBarStackLayout = new StackLayout();
            progressBarStackLayout.Children.Add(progressBarView);
            // CenterAndExpand lets the spinner area absorb spare height, pushing the bottom cells
            // toward the end of the screen.
            progressBarStackLayout.VerticalOptions = LayoutOptions.CenterAndExpand;
            
            stackLayout.Children.Add(progressBarStackLayout);

            var bottomCellsStack = CreateBottomCellsStack();
            stackLayout.Children.Add(bottomCellsStack);
        }

        /// <summary>
        /// Lays out up to three setting cells with an 8-unit horizontal margin; LayoutOptions.End
        /// keeps them at the bottom of the space left by the expanding spinner area.
        /// </summary>
        private StackLayout CreateBottomCellsStack()
        {
            var bottomStackLayout = new StackLayout();
            bottomStackLayout.VerticalOptions = LayoutOptions.End;
            bottomStackLayout.Margin = new Thickness(SharedDimens.Spacing8, 0);

            // Checked once when the layout is built; a later change to SupportsBackgroundUpdates
            // does not add or remove the switch.
            if (_model.SupportsBackgroundUpdates)
            {
                var updateBackgroundSwitch = new SwitchWithDescriptionActionCell(
                    _model.BackgroundUpdatesEnabledVM);
                bottomStackLayout.Children.Add(updateBackgroundSwitch);
            }

            // These two cells take their view-model as BindingContext, so their own bindings
            // resolve against it; unlike the background switch, both are always added.
            var updateCheckSwitch = new SwitchActionCell(){ BindingContext = _model.AutomaticUpdateActionVM };
            bottomStackLayout.Children.Add(updateCheckSwitch);

            var cmdEarlierReleasesAction = new CommandActionCell{ BindingContext = _model.EarlierReleasesActionVM };
            bottomStackLayout.Children.Add(cmdEarlierReleasesAction);
            
            return bottomStackLayout;
        }

        /// <summary>
        /// Centred inside its expanding parent, so the spinner sits in the middle of any spare
        /// height.
        /// </summary>
        private LoadingSpinnerWithDescription CreateCheckingForUpdatedView()
        {
            return new LoadingSpinnerWithDescription(_model.LoadingVM)
            {
                VerticalOptions = LayoutOptions.Center
            };
        }

        private View CreateWhatsNewView()
        {
            var whatsNewView = new AppStackLayout(StackOrientation.Vertical)
            {
                Margin = new Thickness(
                    SharedDimens.Spacing16,
                    SharedDimens.Spacing16,
                    SharedDimens.Spacing16,
                    SharedDimens.Spacing32)
            };
            
            // The whole "what's new" block, title included, is hidden until an update is reported
            // as available.
            whatsNewView.SetBinding(IsVisibleProperty, nameof(_model.HasNewSoftwareUpdateAvailable));
            
            // The title text is fixed from resources, not bound, so only the release notes change
            // with the model.
            var titleLabel = new H5Label { Text = Strings.FeatureResources.SoftwareWhatIsNew };
            whatsNewView.Children.Add(titleLabel);

            // The release notes are shown as HTML with word wrapping, so long notes wrap inside
            // the 16-unit side margins.
            var releaseNotesLabel = new B11Label
            {
                LineBreakMode = LineBreakMode.WordWrap,
                HorizontalTextAlignment = TextAlignment.Start,
                MaxLines = 0,
                TextType = TextType.Html
            };
            releaseNotesLabel.AttachViewModel(_model.ReleaseNotesVM);
            
            whatsNewView.Children.Add(releaseNotesLabel);

            return whatsNewView;
        }
    }
}
