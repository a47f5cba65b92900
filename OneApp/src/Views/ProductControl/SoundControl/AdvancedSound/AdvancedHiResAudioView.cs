/*
 * Builds a Hi-Res Audio detail screen as one vertical stack. From top to bottom it holds a bound
 * product picture, an info cell and a bound description text, and it becomes the page's Container
 * during construction.
 */
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.ViewModels.ProductControl.SoundControl.AdvancedSound;

namespace OneApp.Views.ProductControl.SoundControl.AdvancedSound
{
    public class AdvancedHiResAudioView : ContentArchetype
    {
        public AdvancedHiResAudioView(AdvancedHiResAudioViewModel viewModel)
            : base(viewModel)
        {
            PrepareUI(viewModel);
        }

        private void PrepareUI(AdvancedHiResAudioViewModel viewModel)
        {
            var productImage = new CustomImage
            {
                HeightRequest = 212,
                HorizontalOptions = LayoutOptions.Center,
                Aspect = Aspect.AspectFit
            };
            // These string paths resolve against the page's binding context. nameof keeps them in
            // step if the view model properties are renamed.
            productImage.SetBinding(CustomImage.ProductInfoProperty, nameof(viewModel.ProductInfo));
            productImage.SetBinding(CustomImage.ProductImageProperty, nameof(viewModel.ProductImageType));

            // The info cell binds against its own child view model, not the page's view model.
            var infoActionCell = new InfoActionCell
            {
                BindingContext = viewModel.HiResAudioInfoViewModel
            };

            var descriptionLabel = new DescriptionView();
            descriptionLabel.SetBinding(Label.TextProperty, nameof(viewModel.HiResAudioDescription));

            var stackLayout = new StackLayout();

            stackLayout.Children.Add(productImage);
            stackLayout.Children.Add(infoActionCell);
            stackLayout.Children.Add(descriptionLabel);

            Container = stackLayout;
        }

    }
}
