/*
 * Builds a fixed settings page for choosing between two audio quality options, each shown as a
 * radio cell followed by its own description label. SetupUI fills the one shared stack in a set
 * order: the page description, the uncompressed cell and its text, the high quality cell and its
 * text, and then an information text. It hands the stack to Container only after that. Each helper
 * appends to the same stack, so the order of the calls is the order on screen.
 */
using Microsoft.Maui.Controls;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.Text;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Styles;
using OneApp.Styles;

namespace OneApp.Pages.Products.Settings {
    public class ProductAudioQualityPage : FixedArchetype {

        private readonly ProductAudioQualityPageModel _viewModel;
        /// <summary>
        /// Shared by SetupUI and both cell helpers; every view on the page is appended to this one
        /// stack.
        /// </summary>
        private readonly StackLayout _mainStack = new StackLayout();

        public ProductAudioQualityPage(ProductAudioQualityPageModel viewModel)
         : base(viewModel) {
            _viewModel = viewModel;
            SetupUI();
        }

        void SetupUI() {
            var descriptionView = new DescriptionView {
                TextColor = RalvinexColors.RalvinexBlack,
                FontSize = 15,
                Margin = new Thickness(SharedDimens.Spacing8)
            };
            // Attached to its own sub view model rather than bound by name, unlike the information
            // text added at the end of SetupUI.
            descriptionView.AttachViewModel(_viewModel.PageDescriptionVM);

            _mainStack.Children.Add(descriptionView);
            // The uncompressed cell must be added before the high quality cell, because each call
            // appends and their order here is their order on screen.
            AddUncompressedQualityCell();
            AddHighQualityCell();

            var informationTextView = new DescriptionView {
                TextColor = RalvinexColors.RalvinexBlack,
                FontSize = 15,
                Margin = new Thickness(SharedDimens.Spacing8)
            };
            // Bound by property name, so it resolves DescriptionTextVM against the binding context
            // inherited from the page rather than against a view model handed to it directly.
            informationTextView.SetBinding(LabelBase.SpanTextProperty, nameof(ProductAudioQualityPageModel.DescriptionTextVM));
            _mainStack.Children.Add(informationTextView);
            Container = _mainStack;
        }

        void AddUncompressedQualityCell() {
            // The radio cell reads its state from the Pcm cell view model set as its own binding
            // context, not from the page model.
            var pcmQualityCell = new RadioActionCell() {
                BindingContext = _viewModel.PcmQualityAudioCellVM
            };
            // Thickness(Spacing8, 0) gives Spacing8 on the left and right and no vertical margin,
            // so the description sits tight under its cell.
            var uncompressedCellDescription = new B21Label() {
                MaxLines = 0,
                Margin = new Thickness(SharedDimens.Spacing8, 0)
            };

            uncompressedCellDescription.AttachViewModel(_viewModel.UncompressedDescVM);
            _mainStack.Children.Add(pcmQualityCell);
            _mainStack.Children.Add(uncompressedCellDescription);
        }

        void AddHighQualityCell() {
            // The Lc3 cell mirrors the Pcm cell, with its own cell view model and its own
            // description view model.
            var lc3QualityCell = new RadioActionCell() {
                BindingContext = _viewModel.Lc3QualityAudioCellVM
            };
            var highQualityCellDescription = new B21Label() {
                MaxLines = 0,
                Margin = new Thickness(SharedDimens.Spacing8, 0)
            };
            highQualityCellDescription.AttachViewModel(_viewModel.HighQualityDescVM);

            _mainStack.Children.Add(lc3QualityCell);
            _mainStack.Children.Add(highQualityCellDescription);
        }
    }
}
