/*
 * Shows the model's informational text, then one row for each entry of FunctionChoices, generated
 * by BindableLayout. Each row shows the function name, a check image that is visible only while
 * IsSelected is true, and the function's information text. A tap on a row sends that row's item to
 * the page model's ItemSelectedCommand, which decides the selection, and the check images follow
 * IsSelected through their bindings.
 */
using OneApp.Controls.Factory;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Core.Models.Images;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings;
using OneTouchFunctionHolder = OneApp.ViewModels.Product.StereoPairing.FunctionChoiceViewModel;

namespace OneApp.Pages.Products.Settings
{
    public class OneTouchPage : ContentArchetype
    {
        /// <summary>
        /// Used for the tick column width, the image size and the description's right margin, so
        /// the description wraps within the name column.
        /// </summary>
        private const int TickImageSize = 20;

        private readonly OneTouchPageModel _viewModel;

        public OneTouchPage(OneTouchPageModel viewModel) : base(viewModel)
        {
            Title = viewModel.PageTitle;
            _viewModel = viewModel;
            PrepareUI();
        }

        private void PrepareUI()
        {
            var container = new StackLayout
            {
                Padding = new Thickness(16, 0),
            };
            Container = container;

            var titleLabel = new B21Label
            {
                VerticalOptions = LayoutOptions.Start,
                Text = _viewModel.InformationalContent,
                Margin = new Thickness(0, 0, 0, Controls.Styles.SharedDimens.Spacing16),
                MaxLines = 0
            };
            container.Children.Add(titleLabel);

            var stackLayout = new StackLayout();
            // The path is resolved against the inherited binding context and the rows are rebuilt
            // from it.
            stackLayout.SetBinding(BindableLayout.ItemsSourceProperty, nameof(OneTouchPageModel.FunctionChoices));
            // CreateItemView is called once for each item, and the item becomes that view's
            // binding context.
            BindableLayout.SetItemTemplate(stackLayout, new DataTemplate(CreateItemView));
            container.Children.Add(stackLayout);
        }

        private View CreateItemView()
        {
            var viewContainer = new StackLayout { Padding = new Thickness(0, Controls.Styles.SharedDimens.Spacing16, 0, Controls.Styles.SharedDimens.Spacing16), Orientation = StackOrientation.Vertical };

            var grid = new Grid { HorizontalOptions = LayoutOptions.Fill, ColumnDefinitions = new ColumnDefinitionCollection { new ColumnDefinition { Width = GridLength.Star }, new ColumnDefinition { Width = TickImageSize } } };
            var nameLabel = new B11Label();
            grid.Add(nameLabel, 0, 0);
            nameLabel.SetBinding(Label.TextProperty, nameof(OneTouchFunctionHolder.Name));

            var tickView = new CustomImage()
            {
                Aspect = Aspect.AspectFill,
                WidthRequest = TickImageSize,
                HeightRequest = TickImageSize,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                LocalImage = ImageType.Check,
            };
            grid.Add(tickView, 1, 0);
            tickView.SetBinding(VisualElement.IsVisibleProperty, nameof(OneTouchFunctionHolder.IsSelected));

            viewContainer.Children.Add(grid);

            var descriptionLabel = new B21Label
            {
                MaxLines = 0,
                Margin = new Thickness(0, Controls.Styles.SharedDimens.Spacing16, TickImageSize, 0)
            };
            viewContainer.Children.Add(descriptionLabel);
            descriptionLabel.SetBinding(Label.TextProperty, nameof(OneTouchFunctionHolder.Information));


            var tap = new TapGestureRecognizer();
            // The source is set to _viewModel because inside a row the binding context is the
            // item, which has no command.
            tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(OneTouchPageModel.ItemSelectedCommand), source: _viewModel));
            // "." passes the row's own item as the command parameter.
            tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            viewContainer.GestureRecognizers.Add(tap);

            // Gives the whole row a button-style touch effect.
            EffectFactory.SetButtonTouchEffect(viewContainer);

            return viewContainer;
        }
    }

}
