/*
 * Builds the spatial calls settings page from two nested stacks. The outer stack holds a
 * description and a software-update warning. The inner content stack holds the ANC section and the
 * spatial audio section. The constructor only creates the stacks and sets the binding context and
 * Container, and all children are added in OnViewLoading, which adds the content stack last. While
 * the view model reports that a software update is required, the content stack is disabled and
 * dimmed, but the outer description and warning stay usable.
 */
using CommunityToolkit.Maui.Converters;
using OneApp.Controls.Converters;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Common;
using OneApp.Controls.Views.Dialogs;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.Controls.ViewModels.SelectableCells.DataTemplates;
using OneApp.Layouts.Archetypes;
using OneApp.Styles;
using OneApp.ViewModels.ProductControl.SoundControl;
using OneApp.ViewModels.ProductControl.Tiles;
using OneApp.Views.ProductControl.Tiles;
using Microsoft.Maui.Controls;

namespace OneApp.Views.ProductControl.SoundControl
{
    public class SpatialCallsPage : ContentArchetype
    {
        private SpatialCallsPageViewModel _viewModel;
        /// <summary>
        /// Outer stack shown as the page's Container; it holds the description, the update warning
        /// and, last, _contentStack.
        /// </summary>
        private AppStackLayout _stackLayout;
        /// <summary>
        /// Inner stack for the ANC and spatial audio controls, enabled only while no software
        /// update is required.
        /// </summary>
        private AppStackLayout _contentStack;

        public SpatialCallsPage(SpatialCallsPageViewModel viewModel) : base(viewModel)
        {
            _stackLayout = new AppStackLayout(StackOrientation.Vertical);
            _contentStack = new AppStackLayout(StackOrientation.Vertical);

            // Set here so the name-based bindings created later in OnViewLoading resolve against
            // this view model.
            BindingContext = _viewModel = viewModel;
            Container = _stackLayout;
        }

        protected override void OnViewLoading()
        {
            SetupDescription();
            SetupRequiresSWUpdate();
            SetupANC();
            SetupSpatialAudio();

            // The inverted converters turn RequiresSoftwareUpdate being true into disabled and
            // dimmed. The base handler runs only after the whole tree is built.
            _contentStack.SetBinding(IsEnabledProperty, nameof(_viewModel.RequiresSoftwareUpdate), converter: new InvertedBoolConverter());
            _contentStack.SetBinding(OpacityProperty, nameof(_viewModel.RequiresSoftwareUpdate), converter: new BoolToOpacityConverter() { Inverted = true });
            _stackLayout.Children.Add(_contentStack);

            base.OnViewLoading();
        }

        private void SetupDescription()
        {
            var descriptionView = new BodyTextView();
            descriptionView.SetBinding(BodyTextView.TextProperty, nameof(_viewModel.DescriptionText));
            _stackLayout.Children.Add(descriptionView);
        }

        private void SetupANC()
        {
            var ancHeader = new H4Label
            {
                Margin = new Thickness(16, 28, 16, 4),
                TextColor = RalvinexColors.MetaGrey
            };
            ancHeader.SetBinding(Label.TextProperty, nameof(_viewModel.ANCHeader));
            _contentStack.Children.Add(ancHeader);

            _contentStack.Children.Add(new SwitchActionCell(_viewModel.CustomForCallsSwitchCell)
            {
                Margin = new Thickness(16, 4)
            });

            // ANC Slider
            if (_viewModel.SliderViewModel is CallSettingsANCSliderViewModel sliderViewModel)
            {
                // The slider is added only when SliderViewModel is a
                // CallSettingsANCSliderViewModel; otherwise the switch is followed directly by the
                // description. The ContentView wrapper lets SliderEnabled disable and dim the
                // tile, while IsConnected is copied once rather than bound.
                var sliderTile = new ContentView();
                sliderTile.SetBinding(IsEnabledProperty, nameof(_viewModel.SliderEnabled));
                sliderTile.SetBinding(OpacityProperty, nameof(_viewModel.SliderEnabled), converter: new BoolToOpacityConverter());
                sliderTile.Content = new ProductControlSliderTile(sliderViewModel)
                {
                    Margin = new Thickness(16, 4),
                    IsConnected = _viewModel.IsProductConnected
                };

                _contentStack.Children.Add(sliderTile);
            }

            // ANC Description
            var ancDescription = new DescriptionView();
            ancDescription.SetBinding(Label.TextProperty, nameof(_viewModel.ANCDescription));
            _contentStack.Children.Add(ancDescription);
        }

        private void SetupRequiresSWUpdate()
        {
            var warningView = new MelteFenDialogView();
            warningView.AttachViewModel(_viewModel.RequiresUpdateNotificationVM);

            _stackLayout.Children.Add(warningView);
        }

        private void SetupSpatialAudio()
        {
            var stack = new StackLayout();
            // The whole spatial audio section, header and description included, is visible only
            // while SpatialAudioEnabled is true.
            stack.SetBinding(IsVisibleProperty, nameof(_viewModel.SpatialAudioEnabled));

            var spatialAudioHeader = new H4Label
            {
                Margin = new Thickness(SharedDimens.Spacing16, SharedDimens.Spacing28, SharedDimens.Spacing16, SharedDimens.Spacing4),
                TextColor = RalvinexColors.MetaGrey
            };
            spatialAudioHeader.SetBinding(Label.TextProperty, nameof(_viewModel.SpatialAudioHeader));
            stack.Children.Add(spatialAudioHeader);

            // Spatial Audio modes
            var spatialAudioModesContainer = new StackLayout
            {
                Spacing = SharedDimens.Spacing8,
                Margin = new Thickness(SharedDimens.Spacing16, 0),
            };
            // BindableLayout creates one child per item in SpatialAudioModes, with the selector
            // choosing each item's template.
            BindableLayout.SetItemTemplateSelector(spatialAudioModesContainer, new SelectableCellDataTemplateSelector());
            BindableLayout.SetItemsSource(spatialAudioModesContainer, _viewModel.SpatialAudioModes);
            stack.Children.Add(spatialAudioModesContainer);

            // Spatial Audio Description
            var spatialAudioDescription = new DescriptionView();
            spatialAudioDescription.SetBinding(Label.TextProperty, nameof(_viewModel.SpatialAudioDescription));
            stack.Children.Add(spatialAudioDescription);

            _contentStack.Children.Add(stack);
        }

    }
}
