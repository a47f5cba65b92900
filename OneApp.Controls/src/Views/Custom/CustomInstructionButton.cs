/*
 * Builds a pill-shaped bordered control that shows an icon and a wrapped text label side by side.
 * The constructor stores the requested opacity and passes it to SetupView, along with a text color
 * that falls back to white. SetupView lays out a one-row, two-column grid, tints the icon with the
 * same color as the text and makes the grid the border's content.
 */
using Microsoft.Maui.Controls.Shapes;
using OneApp.Controls.Views.Labels;
using OneApp.Core.Models.Images;
using OneApp.Styles;

namespace OneApp.Controls.Views.Custom
{
    public class CustomInstructionButton : Border
    {
        /// <summary>
        /// Holds the opacity given at construction. The shown code only sets it, and the initial
        /// Opacity uses the same value.
        /// </summary>
        public double MaxOpacity { get;private set; }
        public CustomInstructionButton(string text, ImageType imageType, Color? textColor = null,double maxOpacity = 0.5)
        {
            MaxOpacity = maxOpacity;
            SetupView(text, imageType, textColor ?? RalvinexColors.White, maxOpacity);
        }

        private void SetupView(string text, ImageType imageType, Color textColor, double opacity = 0.5)
        {
            // The auto-width first column sizes to the icon, and the star column gives the label
            // the remaining width.
            var grid = new Grid
            {
                RowDefinitions = new RowDefinitionCollection
                {
                    new RowDefinition { Height = GridLength.Auto }
                },
                ColumnDefinitions = new ColumnDefinitionCollection
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                },
                Padding = new Thickness(28, 10),
                ColumnSpacing = 20,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };

            HeightRequest = 60;
            BackgroundColor = RalvinexColors.RalvinexBlack;
            Opacity = opacity;
            var image = new CustomImage
            {
                Aspect = Aspect.AspectFill,
                LocalImage = imageType,
                TintColor = textColor,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(8, 0, 0, 0)
            };

            grid.Add(image, 0, 0);

            var label = new B11Label
            {
                TextColor = textColor,
                FontSize = 14,
                Text = text,
                HorizontalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.WordWrap,
                MaxLines = 0,
                Margin = new Thickness(0, 0, 8, 0)
            };

            grid.Add(label, 1, 0);

            // A radius of 40 against the 60 height request gives the rounded, pill-like ends.
            StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(40) };
            Content = grid;
        }
    }
}
