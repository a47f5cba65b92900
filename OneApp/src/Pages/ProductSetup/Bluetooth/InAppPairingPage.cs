/*
 * Lays out a waiting screen for in-app Bluetooth pairing as a three-row grid. It has a product
 * image in the centre and an explanatory label below it. The image's product type follows the view
 * model's ProductType through a binding. The label text is copied from PatienceText once, at
 * construction. No control here raises commands, so the page only displays state.
 */
using CommunityToolkit.Maui.Views;
using OneApp.Application.ViewModels.ProductSetup;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.Texts;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.Bluetooth;
using OneApp.Styles;

namespace OneApp.Pages.ProductSetup.Bluetooth
{
    internal class InAppPairingPage : FixedArchetype
    {
        public InAppPairingPage(InAppPairingViewModel viewModel) : base(viewModel) 
        {
            // The two outer rows share the leftover height equally, and the middle row takes only
            // the image's height. This keeps the image vertically centred, while the label gets
            // the lower half.
            Content = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star},
                    new RowDefinition { Height = GridLength.Auto},
                    new RowDefinition { Height = GridLength.Star}
                },
                Children =
                {
                    // Image in the center
                    CreateCustomImage().Apply(view => {
                        // Row 1 is the Auto row between the two star rows; the top star row stays
                        // empty as a spacer.
                        Grid.SetRow(view, 1);
                        Grid.SetColumn(view, 0);
                    }),

                    // Label at the bottom
                    CreateLabel(viewModel).Apply(label => {
                        Grid.SetRow(label, 2);
                        Grid.SetColumn(label, 0);
                    }),
                }
            };
        }
        CustomImage CreateCustomImage()
        {
            // ProductImage is fixed to LoudSpeaker, while ProductType stays bound to the view
            // model and can change.
            return new CustomImage
            {
                HorizontalOptions = Microsoft.Maui.Controls.LayoutOptions.Center,
                ProductImage = Core.Models.Images.ProductImageType.LoudSpeaker
            }.Apply(image => image.SetBinding(CustomImage.ProductTypeProperty, nameof(InAppPairingViewModel.ProductType)));
        }

        Microsoft.Maui.Controls.Label CreateLabel(InAppPairingViewModel viewModel)
        {
            // Text is assigned, not bound, so later changes to PatienceText are not shown on this
            // label.
            return new B11Label
            {
                Text = viewModel.PatienceText,
                HorizontalTextAlignment = Microsoft.Maui.TextAlignment.Center,
                MaxLines = 0,
                TextColor = RalvinexColors.MetaGrey,
                Margin = new Microsoft.Maui.Thickness(SharedDimens.Spacing16, 0)
            };
        }
    }
}
