/*
 * Builds a product color picker: two overlapping images, a centered color name, and a grid of
 * round color swatches whose row length follows the page width. A tap on a swatch, or its Android
 * action, calls OnColorTapped, which outlines that swatch, shows its name, stores it as the page
 * model's SelectedColor and cross-fades the picture. The swatches are built once, on the first
 * call to SetupColors that sees a non-negative width. In MAUI the width starts at -1, so the
 * constructor call usually returns early and OnSizeAllocated does the build.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls.Shapes;
using OneApp.Application.ViewModels.Products;
using OneApp.Controls.Factory;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Labels;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings;
using OneApp.Styles;

namespace OneApp.Pages.Products.Settings;

public class ColorPickerPage : ContentArchetype
{
    private StackLayout _container = new StackLayout();
    private Grid _colorContainer = new Grid();
    private B11Label _colorLabel = new B11Label();
    private Image _image1 = new Image();
    private Image _image2 = new Image();
    /// <summary>
    /// True while _image1 holds the visible picture, so the next picture goes into _image2.
    /// </summary>
    private bool _firstImageUsed;
    private ColorPickerPageModel _viewModel;
    /// <summary>
    /// Lets OnColorTapped change the outline of every swatch; Add throws if the page model lists
    /// the same color object twice.
    /// </summary>
    private Dictionary<ProductColorViewModel, Border> _colors = new();
    /// <summary>
    /// Size of each grid cell and swatch holder; the 40-unit circle sits centered inside it.
    /// </summary>
    private int _colorSize = 52;
    /// <summary>
    /// Set on the first build so later size changes keep the grid as it is.
    /// </summary>
    private bool _initedColors;

    public ColorPickerPage(ColorPickerPageModel model)
        : base(model)
    {
        _viewModel = model;
        SetupContainer();
        SetupPicture();
        SetupLabel();
        SetupColorContainer();
        SetupColors();
    }

    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);

        if (width > 0)
        {
            SetupColors();
        }
    }

    private void SetupContainer()
    {
        Container = _container;
    }

    private void SetupPicture()
    {
        _image1.Aspect = Aspect.AspectFit;
        _image2.Aspect = Aspect.AspectFit;

        var picturePositioner = new Grid
        {
            ColumnDefinitions = new ColumnDefinitionCollection
            {
                new ColumnDefinition { Width = GridLength.Star },
                new ColumnDefinition { Width = 240 },
                new ColumnDefinition { Width = GridLength.Star }
            },
            RowDefinitions = new RowDefinitionCollection
            {
                new RowDefinition { Height = SharedDimens.Spacing16 },
                new RowDefinition { Height = 240 },
                new RowDefinition { Height = SharedDimens.Spacing16 }
            },
            HeightRequest = 240 + (SharedDimens.Spacing16 * 2)
        };

        picturePositioner.Add(_image1, 1, 1);
        picturePositioner.Add(_image2, 1, 1);

        _container.Children.Add(picturePositioner);
    }

    private void SetupLabel()
    {
        _colorLabel.HorizontalTextAlignment = TextAlignment.Center;
        _container.Children.Add(_colorLabel);
    }

    private void SetupColorContainer()
    {
        // Clipping is off here and on the swatch holders so the circle outlines are not cut off at
        // cell edges.
        _colorContainer.IsClippedToBounds = false;
        _colorContainer.VerticalOptions = LayoutOptions.Start;
        _colorContainer.Margin = new Thickness(SharedDimens.Spacing16);
        // The two star columns take up the spare space, and the fixed swatch columns are inserted
        // between them, which centers the swatches.
        _colorContainer.ColumnDefinitions = new ColumnDefinitionCollection { new ColumnDefinition { Width = GridLength.Star }, new ColumnDefinition { Width = GridLength.Star } };
        _container.IsClippedToBounds = false;
        _container.Children.Add(_colorContainer);
    }

    private void SetupColors()
    {
        if (Width < 0 || _initedColors) return;
        _initedColors = true;
        _colorContainer.Children.Clear();
        _colors.Clear();
        // A margin of 50 is left before dividing; for example a width of 400 gives floor(350 / 52)
        // = 6 swatches per row.
        var colorsPerRow = Math.Floor((Width - 50) / _colorSize);
        var currentRow = -1;
        var currentCol = -1;

        for (var i = 0; i < _viewModel.Colors.Count; i++)
        {
            // With 6 per row, index 7 gives row floor(7 / 6) = 1 and column 7 - 6 = 1.
            var row = (int)Math.Floor(i / colorsPerRow);
            var col = (int)Math.Floor(i - (row * colorsPerRow));

            if (row != currentRow)
            {
                // A 52-high row is added the first time each row index appears.
                _colorContainer.RowDefinitions.Add(new RowDefinition
                {
                    Height = _colorSize
                });

                currentRow = row;
            }

            // Only the first row adds columns; each is inserted at position 1, so all swatch
            // columns end up after the left star column and later rows reuse them.
            if (col != currentCol && row == 0)
            {
                _colorContainer.ColumnDefinitions.Insert(1, new ColumnDefinition
                {
                    Width = _colorSize
                });

                currentCol = col;
            }

            var color = _viewModel.Colors[i];
            var colorCircle = CreateColorCircle();
            // ColorCode is read as hex digits without a leading '#'.
            colorCircle.BackgroundColor = Color.FromArgb($"#{color.ColorCode}");
            colorCircle.SetDescription(color.Name);
            colorCircle.SetAccessibilityRole(AccessibilityViewType.Button);
            var tap = new TapGestureRecognizer
            {
                CommandParameter = color,
                Command = new RelayCommand<ProductColorViewModel>(OnColorTapped)
            };
            colorCircle.GestureRecognizers.Add(tap);
            colorCircle.SetAndroidAction(() =>
            {
                OnColorTapped(color);
            });

            var circlePositioner = new ContentView
            {
                Content = colorCircle,
                HeightRequest = _colorSize,
                WidthRequest = _colorSize,
                IsClippedToBounds = false,
                Padding = new Thickness(2)
            };

            _colors.Add(color, colorCircle);
            // The column is shifted by one to skip the left star column.
            _colorContainer.Add(circlePositioner, col + 1, row);
        }

        // Selects the stored color again so its outline, label and picture show as soon as the
        // grid is built.
        if (_viewModel.SelectedColor is not null)
        {
            OnColorTapped(_viewModel.SelectedColor);
        }
    }

    private Border CreateColorCircle()
    {
        return new Border
        {
            HeightRequest = SharedDimens.Spacing40,
            WidthRequest = SharedDimens.Spacing40,
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Center,
            StrokeShape = new RoundRectangle
            {
                CornerRadius = SharedDimens.Spacing32
            }
        };
    }

    private void OnColorTapped(ProductColorViewModel choosenColor)
    {
        // Only the chosen swatch gets the yellow stroke, and every other swatch gets a transparent
        // one, so at most one swatch is outlined.
        foreach (KeyValuePair<ProductColorViewModel, Border> entry in _colors)
        {
            entry.Value.Stroke = entry.Key == choosenColor ? RalvinexColors.RalvinexYellow : RalvinexColors.Transparent;
        }

        _colorLabel.Text = choosenColor.Name;
        _viewModel.SelectedColor = choosenColor;
        ChangePicture(choosenColor.ProductImage);
    }

    private void ChangePicture(byte[] bytes)
    {
        // The hidden image takes the new picture at opacity 0 and then fades in while the visible
        // one fades out, so the two images take turns.
        if (_firstImageUsed)
        {
            _firstImageUsed = false;
            _image2.Opacity = 0;
            // The factory opens a new MemoryStream over the same bytes each time it is called.
            _image2.Source = ImageSource.FromStream(() => new MemoryStream(bytes));
            _image1.FadeTo(0);
            _image2.FadeTo(1);
        }
        else
        {
            _firstImageUsed = true;
            _image1.Opacity = 0;
            _image1.Source = ImageSource.FromStream(() => new MemoryStream(bytes));
            _image2.FadeTo(0);
            _image1.FadeTo(1);
        }
    }
}
