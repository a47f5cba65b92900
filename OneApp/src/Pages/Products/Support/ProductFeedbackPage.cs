/*
 * Builds a product feedback form as one vertical stack. From top to bottom it holds a description,
 * a rating stepper, an experience text field, a usage checklist with an "other" field, a
 * contact-me switch and a privacy note. Each Setup method appends its views to the shared
 * `_stack`, so the call order in the constructor is the on-screen order. Labels bind by property
 * name to the page model. Editors and the switch cell instead get sub-view models of the page
 * model as their binding context.
 */
using FFImageLoading.Maui;
using OneApp.Controls.Converters;
using OneApp.Controls.ViewModels.ListItems.ActionCell.DataTemplates;
using OneApp.Controls.Views.Common;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Controls.Views.Sliders;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Support;

namespace OneApp.Pages.Products.Support
{
    public class ProductFeedbackPage : ContentArchetype
    {
        private ProductFeedbackPageModel _viewModel;

        /// <summary>
        /// Shared by every Setup method. It becomes the page container only after all of them have
        /// added their views.
        /// </summary>
        private AppStackLayout _stack = new AppStackLayout();

        public ProductFeedbackPage(ProductFeedbackPageModel viewModel) : base(viewModel)
        {
            _viewModel = viewModel;

            SetupDescription();
            SetupStepper();
            SetupReviewEntry();
            SetupProductUsageList();
            SetupContactMe();
            SetupPrivacyLabel();
            
            Container = _stack;
        }

        private void SetupDescription()
        {
            BodyTextView descriptionView = new BodyTextView();
            descriptionView.SetBinding(BodyTextView.TextProperty, nameof(_viewModel.FeedbackDescription));
            _stack.Children.Add(descriptionView);
        }

        private void SetupStepper()
        {
            // `MaxRating` is read once here. A later change to it does not rebuild the stepper.
            SelectableStepper stepper = new SelectableStepper(_viewModel.MaxRating);
            stepper.SetBinding(SelectableStepper.LeftLabelTextProperty,  nameof(_viewModel.RatingLabelMinText));
            stepper.SetBinding(SelectableStepper.RightLabelTextProperty,  nameof(_viewModel.RatingLabelMaxText));
            // The binding is two-way, so a value picked on the stepper is written back to
            // `SelectedRating` on the page model.
            stepper.SetBinding(SelectableStepper.SelectedValueProperty, nameof(_viewModel.SelectedRating), mode: BindingMode.TwoWay);

            _stack.Children.Add(stepper);
        }

        private void SetupReviewEntry()
        {
            BodyTextView reviewLabel = new BodyTextView();
            reviewLabel.SetBinding(BodyTextView.TextProperty, nameof(_viewModel.DescribeExperience));
            _stack.Children.Add(reviewLabel);

            FormFieldView experienceEditorView = new FormFieldView();
            // The field binds to the experience editor's own view model rather than to the page
            // model.
            experienceEditorView.BindingContext = _viewModel.ExperienceEditor;
            _stack.Children.Add(experienceEditorView);
        }

        private void SetupProductUsageList()
        {
            B11Label checkboxListTitle = new B11Label();
            checkboxListTitle.Margin = new Thickness(16, 20);
            checkboxListTitle.MaxLines = 0;
            // The title binds to a formatted string, and the converter turns the bound value into
            // label text.
            checkboxListTitle.SetBinding(Label.FormattedTextProperty, nameof(_viewModel.ProductUsageChecklistTitle), converter: new FormattedStringConverter());

            _stack.Children.Add(checkboxListTitle);

            AppStackLayout bindableLayout = new AppStackLayout();

            // When the "other" editor is visible, the checklist gets the converter's true value,
            // 0. Otherwise it gets a 16-unit bottom margin.
            bindableLayout.SetBinding(
                View.MarginProperty,
                nameof(_viewModel.OtherEditorVisible),
                converter: new ObjectToObjectConverter(true)
                {
                    TrueObject = 0,
                    FalseObject = new Thickness(0, 0, 0, 16)
                });
            
            // The checklist items come from `ProductUsageList` as a direct value, not through a
            // binding.
            BindableLayout.SetItemsSource(bindableLayout, _viewModel.ProductUsageList);
            // The template selector picks the cell template for each item.
            BindableLayout.SetItemTemplateSelector(bindableLayout, new ActionCellDataTemplateSelector());

            _stack.Children.Add(bindableLayout);

            FormFieldView otherEditorView = new FormFieldView();
            otherEditorView.BindingContext = _viewModel.OtherEditor;
            _stack.Children.Add(otherEditorView);
        }

        private void SetupContactMe()
        {
            BodyTextView contactMeLabel = new BodyTextView();
            contactMeLabel.SetBinding(BodyTextView.TextProperty, nameof(_viewModel.ContactMeToggleTitle));

            _stack.Children.Add(contactMeLabel);

            SwitchActionCell contactMeView = new SwitchActionCell();
            // The switch cell binds to the contact-me cell view model.
            contactMeView.BindingContext = _viewModel.ContactMeCell;
           
            _stack.Children.Add(contactMeView);
        }

        private void SetupPrivacyLabel()
        {
            B21Label privacyLabel = new B21Label();
            privacyLabel.MaxLines = 0;
            privacyLabel.Margin = new Thickness(16);
            // The colour is fixed here and not bound, unlike the label's text.
            privacyLabel.TextColor = Styles.RalvinexColors.MetaGrey;
            privacyLabel.SetBinding(Label.FormattedTextProperty, nameof(_viewModel.FeedbackPolicyDescription), converter: new FormattedStringConverter());

            _stack.Children.Add(privacyLabel);
        }
    }
}
