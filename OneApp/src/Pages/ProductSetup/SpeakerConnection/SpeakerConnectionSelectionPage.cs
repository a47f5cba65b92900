/*
 * Stacks the speaker connection choices in one column with no spacing. It shows an explanation
 * text, then a WPL section with the WisaPowerLink option and its description, then a PL section
 * with left and right options and a switch for setting the secondary to the same. The page only
 * lays the cells out and gives each one its own sub-view-model from the page's view model as
 * binding context. Container is assigned after every child has been added.
 */
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.SpeakerConnection;
using Microsoft.Maui.Controls;
using CommunityToolkit.Maui;
using OneApp.Controls.Views.Labels;

namespace OneApp.Pages.ProductSetup.SpeakerConnection
{
    public class SpeakerConnectionSelectionPage : ContentArchetype
    {
        private readonly SpeakerConnectionSelectionViewModel _viewModel;
        private StackLayout _stackView;

        public SpeakerConnectionSelectionPage(SpeakerConnectionSelectionViewModel viewModel) : base(viewModel)
        {
            _viewModel = viewModel;
            GenerateDesign();
        }

        private void GenerateDesign()
        {
            _stackView = new StackLayout();
            _stackView.Spacing = 0;

            // Main Label
            var bodyTextView = new BodyTextView();
            bodyTextView.SetBinding(BodyTextView.TextProperty, nameof(SpeakerConnectionSelectionViewModel.GeneralExplanationText));
            _stackView.Children.Add(bodyTextView);

            //WPL Section
            var wplSectionHeader = new SectionHeaderView() { SubTitle = _viewModel.WPLText };
            _stackView.Children.Add(wplSectionHeader);

            // WPL Option(s)
            var wisaPowerLinkCell = new RadioActionCell { BindingContext = _viewModel.WisaPowerLinkActionViewModel };
            _stackView.Children.Add(wisaPowerLinkCell);

            // WPL descriptive label(s)
            var wisaPowerLinkDescriptionView = new DescriptionView();
            // This view binds SpanTextProperty, whereas the other text views on these pages bind
            // TextProperty.
            wisaPowerLinkDescriptionView.SetBinding(DescriptionView.SpanTextProperty, nameof(SpeakerConnectionSelectionViewModel.WisaPowerLinkDescriptionText));
            _stackView.Children.Add(wisaPowerLinkDescriptionView);

            //PL Section
            var plSectionHeader = new SectionHeaderView() { SubTitle = _viewModel.PLText };
            _stackView.Children.Add(plSectionHeader);

            // PL Option(s)
            var powerLinkLeft = new RadioActionCell { BindingContext = _viewModel.PowerLinkLeftActionViewModel };
            _stackView.Children.Add(powerLinkLeft);
            var powerLinkRight = new RadioActionCell { BindingContext = _viewModel.PowerLinkRightActionViewModel };
            _stackView.Children.Add(powerLinkRight);

            //PL Bond
            var setSecondaryToSameCell = new SwitchActionCell() { BindingContext = _viewModel.SetSecondaryToSameActionViewModel };
            _stackView.Children.Add(setSecondaryToSameCell);

            Container = _stackView;
        }
    }
}
