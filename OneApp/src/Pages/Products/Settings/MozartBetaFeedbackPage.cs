/*
 * Builds a beta bug-report form in a fixed order: a two-line description, then title-and-control
 * pairs for bug title, product, feature, reproduction steps, expected and actual behaviour,
 * occurrence rate and workaround choice. After these come the workaround text field, with no title
 * of its own, and a log upload disclaimer. Each control gets its BindingContext from the model's
 * current value when the page is built, not through a binding.
 */
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings;
using OneApp.Resx;

namespace OneApp.Pages.Products.Settings
{
    public class MozartBetaFeedbackPage : ContentArchetype
	{
        private readonly MozartBetaFeedbackPageModel _viewModel;
        /// <summary>
        /// One margin (8 left, 16 top, 0 right, 4 bottom) shared by the description, every title
        /// label and the disclaimer.
        /// </summary>
        private readonly Thickness _margin = new Thickness(SharedDimens.Spacing8, SharedDimens.Spacing16, 0, SharedDimens.Spacing4);

        public MozartBetaFeedbackPage(MozartBetaFeedbackPageModel viewModel) : base(viewModel)
		{
            Title = viewModel.PageTitle;
            _viewModel = viewModel;
            PrepareUI();
		}

        private void PrepareUI()
        {
            // MaxLines = 2 caps the description at two lines.
            var descriptionView = new B21Label() { Text = _viewModel.Description, MaxLines = 2, Margin = _margin };
            var titleForBugLabel = new FormFieldView()  { BindingContext = _viewModel.TitleForBugViewModel};
            var productSelection = new CommandActionCell() { BindingContext = _viewModel.ProductActionCellViewModel };
            var connectedFeatureSelection = new CommandActionCell() { BindingContext = _viewModel.FeatureActionCellViewModel };
            var stepsToReproduce = new FormFieldView() { BindingContext = _viewModel.StepsToReproduceViewModel };
            var expectedBehaviour = new FormFieldView() { BindingContext = _viewModel.ExpectedBehaviourViewModel };
            var actualBehaviour = new FormFieldView() { BindingContext = _viewModel.ActualBehaviourViewModel };
            var occurenceRate = new CommandActionCell() { BindingContext = _viewModel.OccurrenceRateActionCellViewModel };
            var workAround = new FormFieldView() { BindingContext = _viewModel.WorkAroundViewModel };
            var workAroundSelection = new CommandActionCell() { BindingContext = _viewModel.WorkAroundActionCellViewModel };
            var uploadLogsDisclaimer = new B21Label() { Text = _viewModel.ProductBetaUploadLogsDisclaimerTitle, MaxLines = 0, Margin = _margin };

            var container = new StackLayout();
            container.Children.Add(descriptionView);
            AddView(container, _viewModel.TitleForBugTitle, titleForBugLabel);
            AddView(container, _viewModel.ProductTitle, productSelection);
            AddView(container, _viewModel.FeatureTitle, connectedFeatureSelection);
            AddView(container, _viewModel.StepsToReproduceTitle, stepsToReproduce);
            AddView(container, _viewModel.ExpectedBehaviourTitle, expectedBehaviour);
            AddView(container, _viewModel.ActualBehaviourTitle, actualBehaviour);
            AddView(container, _viewModel.OccurrenceRateTitle, occurenceRate);
            // The workaround text field goes straight under the workaround selection, so both
            // share this one title.
            AddView(container, _viewModel.WorkAroundTitle, workAroundSelection);
            container.Children.Add(workAround);
            container.Children.Add(uploadLogsDisclaimer);

            Container = container;
        }

        /// <summary>
        /// Adds a title label and then its control, so each control sits directly under its title.
        /// </summary>
        private void AddView(StackLayout container, string title, View viewToAdd)
        {
            var viewContainerTitle = new B21Label { Text = title, Margin = _margin };
            container.Children.Add(viewContainerTitle);
            container.Children.Add(viewToAdd);
        }
    }
}
