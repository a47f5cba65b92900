/*
 * Builds the step for choosing the primary speaker: two explanation texts followed by a radio list
 * generated from the view model's RadioGroup. SetupContainer assigns the stack as Container before
 * SetupViews adds the children to that same instance.
 */
using System.ComponentModel;
using CommunityToolkit.Maui;
using FFImageLoading.Helpers;
using Microsoft.Extensions.DependencyInjection;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.ListItems;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.StereoPair;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using OneApp.Controls;

namespace OneApp.Pages.ProductSetup.StereoPair
{

    public class StereoPairMozartSelectPrimaryPage : FixedArchetype
    {
        private StereoPairMozartSelectPrimaryViewModel _viewModel;
        private StackLayout _container = new StackLayout();

        public StereoPairMozartSelectPrimaryPage(StereoPairMozartSelectPrimaryViewModel model) : base(model)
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
            // Primary speaker label
            var firstLabel = new BodyTextView();
            firstLabel.SetBinding(BodyTextView.TextProperty, nameof(StereoPairMozartSelectPrimaryViewModel.PrimarySpeakerExplanationText));
            _container.Children.Add(firstLabel);

            // Description label
            var descLabel = new DescriptionView();
            // This DescriptionView binds TextProperty, while the speaker connection page binds
            // SpanTextProperty on the same view type.
            descLabel.SetBinding(DescriptionView.TextProperty, nameof(StereoPairMozartSelectPrimaryViewModel.PrimarySpeakerAdditionalExplanationText));
            _container.Children.Add(descLabel);

            // Radio group
            var radioGroup = new StackLayout
            {
                Spacing = 0
            };
            // BindableLayout creates one RadioActionCell per RadioGroup item and uses that item as
            // the cell's binding context. If the collection raises change notifications, the rows
            // follow its adds and removes.
            BindableLayout.SetItemTemplate(radioGroup, new DataTemplate(typeof(RadioActionCell)));
            // The collection object is passed directly rather than bound, so assigning a new
            // RadioGroup later does not refresh the list.
            BindableLayout.SetItemsSource(radioGroup, _viewModel.RadioGroup);
            _container.Children.Add(radioGroup);
        }
    }
}
