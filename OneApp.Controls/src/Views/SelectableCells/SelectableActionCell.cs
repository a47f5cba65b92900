/*
 * Builds a 64-high, round-cornered swipeable cell laid out on a three-column grid: a fixed 60-wide
 * left image, a star-sized middle and an auto-sized right icon. The constructor runs the three
 * setup steps once. None of the bindings sets a source, so each path, named after a
 * SelectableActionCellViewModel property, resolves against the cell's binding context. The title
 * spans all three columns, so its alignment and margins decide whether it stays clear of the
 * images.
 */
using System.Runtime.CompilerServices;
using Microsoft.Maui.Controls.Shapes;
using OneApp.Controls.Converters;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.General;
using CommunityToolkit.Maui.Converters;
using OneApp.Controls.ViewModels.SelectableCells;

namespace OneApp.Controls.Views.SelectableCells
{
    public class SelectableActionCell : SwipeableCell
    {
        public SelectableActionCell()
        {
            HeightRequest = 64;
            StrokeShape = new RoundRectangle
            {
                CornerRadius = 16
            };

            SetupGrid();
            SetupLeftImage();
            SetupRightImage();
        }

        private void SetupGrid()
        {
            Grid.ColumnDefinitions = new ColumnDefinitionCollection
            {
                new() { Width = 60 },
                new() { Width = GridLength.Star },
                new() { Width = GridLength.Auto }
            };

            // AlignTitleLeft true starts the title at the left edge; false centres it across the
            // whole cell width.
            CellText.SetBinding(View.HorizontalOptionsProperty, nameof(SelectableActionCellViewModel.AlignTitleLeft),
                converter: new ObjectToObjectConverter(true)
                {
                    TrueObject = LayoutOptions.Start,
                    FalseObject = LayoutOptions.Center,
                });

            // Left alignment leaves 16 on the left only. Centred text gets 60 on both sides, so it
            // clears the 60-wide image column and stays symmetric around the cell's centre.
            var converter = new BoolToObjectConverter()
            {
                TrueObject = new Thickness(16, 0, 0, 0),
                FalseObject = new Thickness(60, 0)
            };

            CellText.SetBinding(View.MarginProperty, nameof(SelectableActionCellViewModel.AlignTitleLeft), converter: converter);
        }

        private void SetupLeftImage()
        {
            // InputTransparent stops the image from receiving touches, so they go to the cell
            // beneath it.
            var image = new CustomImage
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                InputTransparent = true,
                FontImageSize = 35
            };
            image.SetBinding(CustomImage.LocalImageProperty, nameof(SelectableActionCellViewModel.ImageType));
            image.SetBinding(Image.SourceProperty, nameof(ImageSource));
            image.SetBinding(CustomImage.FontImageProperty, nameof(SelectableActionCellViewModel.FontImage));
            image.SetBinding(CustomImage.FontImageColorProperty, nameof(SelectableActionCellViewModel.ImageColor));

            var border = new Border
            {
                StrokeThickness = 0,
                Margin = new Thickness(4, 4, 8, 4),
                StrokeShape = new RoundRectangle
                {
                    CornerRadius = 4
                },
                Content = image
            };

            // The bordered image goes in the first, 60-wide column. The title is then stretched
            // over all three columns, so it overlaps both images instead of sitting only in the
            // middle one.
            Grid.AddWithSpan(border, 0, 0, 2);
            Grid.SetColumnSpan((BindableObject)CellText, 3);
        }

        private void SetupRightImage()
        {
            var image = new FontImageView
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                InputTransparent = true,
                Margin = new Thickness(0, 0, 16, 0)
            };

            image.SetBinding(FontImageView.FontImageProperty, nameof(SelectableActionCellViewModel.RightFontImage));

            // Column 2 is the auto-sized one, so its width follows the icon plus its 16 right
            // margin.
            Grid.Add(image, 2, 0);
        }

        protected override void OnPropertyChanged([CallerMemberName] string? propertyName = default)
        {
            base.OnPropertyChanged(propertyName);
        }
    }
}
