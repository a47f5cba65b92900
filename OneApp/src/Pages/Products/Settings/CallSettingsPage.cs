/*
 * Builds the in-call settings page: an intro text, a section header, the in-call noise-control
 * tile and a description are stacked in that order and set as the page container. The page passes
 * its own load and unload events on to the tile. The whole UI depends on the page model's
 * noise-control view model. When that is null, nothing is built and the lifecycle overrides do
 * nothing.
 */
using OneApp.Controls.Views.Common;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.Products.Settings;
using OneApp.Strings;
using OneApp.Views.ProductControl.Tiles.Base;

namespace OneApp.Pages.Products.Settings
{
    public class CallSettingsPage : ContentArchetype
    {
        private readonly CallSettingsPageViewModel _pageViewModel;
        /// <summary>
        /// Stays null when `InitUi` bails out early. The lifecycle overrides use `?.` for that
        /// case.
        /// </summary>
        private CallSettingsAncTile? _callSettingsAncTile;

        public CallSettingsPage(CallSettingsPageViewModel pageViewModel) : base(pageViewModel)
        {
            _pageViewModel = pageViewModel;
            InitUi();
        }

        protected override void OnViewLoading()
        {
            // The tile is loaded before the base loading logic runs, and it is unloaded before the
            // base unloading logic.
            _callSettingsAncTile?.OnLoad();
            base.OnViewLoading();
        }

        protected override void OnViewUnloading()
        {
            _callSettingsAncTile?.OnUnload();
            base.OnViewUnloading();
        }

        private void InitUi()
        {
            // Without a noise-control view model, `Container` is never assigned and the tile stays
            // null.
            if (_pageViewModel.AncControlViewModel == null)
            {
                return;
            }

            var informationLabel = new BodyTextView{ Text = FeatureResources.ProductANCInCallChooseSettings};
            var generalSurroundings = new SectionHeaderView{ SubTitle = FeatureResources.GeneralSurroundings};
            // The margin is 16 on the left and right and 12 on the top and bottom.
            _callSettingsAncTile = new CallSettingsAncTile(_pageViewModel.AncControlViewModel){Margin = new Thickness(16, 12)};
            var anCDescriptionLabel = new DescriptionView{Text = FeatureResources.ProductANCInCallDescription};

            //add all to container and page
            var appStackLayout = new AppStackLayout();
            appStackLayout.Children.Add(informationLabel);
            appStackLayout.Children.Add(generalSurroundings);
            appStackLayout.Children.Add(_callSettingsAncTile);
            appStackLayout.Children.Add(anCDescriptionLabel);

            Container = appStackLayout;
        }
    }
}
