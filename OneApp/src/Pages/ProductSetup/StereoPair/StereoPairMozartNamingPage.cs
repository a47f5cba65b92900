/*
 * Builds the naming step for a stereo pair: a stack with no spacing holding a description bound to
 * DescriptionText and a form field whose binding context is the view model's NameVM.
 * SetupContainer assigns the stack as Container before SetupViews fills it. That works because
 * Container holds the same StackLayout instance that later receives the children.
 */
using System.ComponentModel;
using CommunityToolkit.Maui;
using FFImageLoading.Helpers;
using Microsoft.Extensions.DependencyInjection;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.ListItems;
using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.StereoPair;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using OneApp.Controls;

namespace OneApp.Pages.ProductSetup.StereoPair
{
    public class StereoPairMozartNamingPage : FixedArchetype
    {
        private StereoPairMozartNamingViewModel _viewModel;
        private StackLayout _container = new StackLayout();

        public StereoPairMozartNamingPage(StereoPairMozartNamingViewModel model) : base(model)
        {
            _viewModel = model;
            SetupContainer();
            SetupViews();
        }

        private void SetupContainer()
        {
            _container.Spacing = 0;
            Container = _container;
        }

        private void SetupViews()
        {
            // Description label
            var descriptionLabel = new BodyTextView();
            descriptionLabel.SetBinding(BodyTextView.TextProperty, nameof(StereoPairMozartNamingViewModel.DescriptionText));
            _container.Children.Add(descriptionLabel);

            // Name form view
            var formView = new FormFieldView
            {
                BindingContext = _viewModel.NameVM
            };

            _container.Children.Add(formView);
        }
    }
}
