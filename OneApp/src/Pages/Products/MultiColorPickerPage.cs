/*
 * Displays a product image above a grid of round colour swatches, and pans and zooms the image
 * from the view model's PanAndZoom. OnSizeAllocated drives everything. On the first layout with a
 * positive width it builds the swatches once, records the image size, starts the pan and zoom
 * animation, and selects the first colour. Each swatch runs ColorSelectedCommand with its colour,
 * through a tap gesture or SetAndroidAction. _colors maps each colour model to its circle.
 * _initedColors keeps later size changes from rebuilding the grid, though they still record the
 * size and animate again.
 */
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings;
using OneApp.Controls.Helpers;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Application.ViewModels.Products;
using OneApp.Utilities.Extensions;
using System.Threading.Tasks;
using OneApp.Controls.Helpers.Helpers;
using System;
using System.Linq;
using System.Collections.Generic;
using OneApp.Styles;
using OneApp.Controls.Styles;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls;
using OneApp.Core.Models.Common;
using OneApp.Utilities.Threading;

namespace OneApp.Pages.Products
{
    public class MultiColorPickerPage : ImageContentArchetype
    {
        readonly MultiColorPickerPageModel _viewModel;
        Dictionary<ProductColorViewModel, Border> _colors;
        StackLayout _container;
        Grid _colorContainer;
        /// <summary>
        /// Set at the start of SetupColors, so the swatches are built once per page instance and
        /// later resizes keep the first column count.
        /// </summary>
        bool _initedColors;
        Size _imageSize;
        /// <summary>
        /// Computed lazily on the first pan and then cached; it is not recalculated on later
        /// layouts.
        /// </summary>
        Size? _imageCutOffs;
        /// <summary>
        /// Cell size for one swatch: the 48-unit circle plus the 2-unit padding on each side of its
        /// wrapper makes 52.
        /// </summary>
        int colorSize = 52;

        public MultiColorPickerPage(MultiColorPickerPageModel viewModel) : base(viewModel, false)
        {
            _colors = new Dictionary<ProductColorViewModel, Border>();
            _container = new StackLayout();
            _colorContainer = new Grid();

            // The same model serves as the binding context and as the typed field used by the
            // methods below.
            BindingContext =_viewModel = viewModel;

            InitializeUI();
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            if (width > 0)
            {
                // Read before SetupColors sets the flag; otherwise the first swatch would never be
                // selected.
                var firstLayout = !_initedColors;
                SetupColors();
                // Recorded on each allocation, so CanZoomAndPan succeeds once the image has a real
                // size.
                _imageSize = new Size(ImageView.Width, ImageView.Height);
                AnimatePanAndZoom(_viewModel.PanAndZoom);
                // Selects the first swatch on the first layout only. With no colours, Key is null
                // and the null model goes to TryExecute.
                if (firstLayout)
                    OnColorTapped(_colors.FirstOrDefault().Key);
            }
        }

        void InitializeUI()
        {
            SetupColorContainer();
            Container = _container;

            // A zero size makes CanZoomAndPan return false until the first layout records real
            // dimensions.
            _imageSize = Size.Zero;
            _imageCutOffs = null;
        }

        async void AnimatePanAndZoom(PanAndZoomType panAndZoom)
        {
            if (!CanZoomAndPan())
            {
                return;
            }

            // Waits 100 ms before animating. The scale and the translation then run together on
            // the main thread, each for 250 ms.
            await Task.Delay(100);

            await UiContext.InvokeOnMainThreadAsync(async () =>
            {

                float zoom = panAndZoom.Zoom;
                var zoomTask = ImageView.ScaleTo(zoom, 250, Easing.SinInOut);

                var point = GetPanTranslation(panAndZoom.Pan);
                var panTask = ImageView.TranslateTo(point.X, point.Y, 250, Easing.SinInOut);

                await Task.WhenAll(zoomTask, panTask);
            });
        }

        Point GetPanTranslation(PanType pan)
        {
            if (_imageCutOffs == null)
            {
                // _imageSize comes from ImageView's own size in OnSizeAllocated. While the two
                // match, imageScale is 1 and both cutoffs are 0.
                double imageScale = Math.Min(_imageSize.Width / ImageView.Width, _imageSize.Height / ImageView.Height);
                double xCutoff = _imageSize.Width - (ImageView.Width * imageScale);
                double yCutoff = _imageSize.Height - (ImageView.Height * imageScale);

                _imageCutOffs = new Size((int)xCutoff, (int)yCutoff);
            }

            // The division applies only to the cutoff. Example: Width 300, cutoff 40, pan.X 0.1
            // gives 0.1 * (300 + 20) = 32. With a cutoff of 0, the result is 30. Both are
            // truncated to int.
            int x = (int)(pan.X * (ImageView.Width + (_imageCutOffs?.Width ?? 0) / 2));
            int y = (int)(pan.Y * (ImageView.Height + (_imageCutOffs?.Height ?? 0) / 2));

            return new Point(x, y);
        }

        bool CanZoomAndPan()
        {
            // Both the recorded size and the live view size must be positive; otherwise the scale
            // and cutoff arithmetic would divide by zero.
            return _imageSize.Width > 0 && _imageSize.Height > 0 && ImageView.Width > 0 && ImageView.Height > 0;

        }

        void SetupColorContainer()
        {
            _colorContainer.IsClippedToBounds = false;
            _colorContainer.VerticalOptions = LayoutOptions.Start;
            _colorContainer.Margin = new Microsoft.Maui.Thickness(SharedDimens.Spacing16);
            // These two star columns stay at the outer edges. Swatch columns are inserted between
            // them, which centres the swatches.
            _colorContainer.ColumnDefinitions = new ColumnDefinitionCollection()
            {
                new ColumnDefinition{Width = GridLength.Star},
                new ColumnDefinition{Width = GridLength.Star},
            };

            _container.IsClippedToBounds = false;
            _container.Children.Add(_colorContainer);
        }

        void SetupColors()
        {
            try
            {
                if (Width < 0 || _initedColors)
                {
                    return;
                }

                _initedColors = true;
                _colorContainer.Children.Clear();
                _colors.Clear();
                // Example: a width of 400 gives floor(350 / 52) = 6 columns. The 50 units reserved
                // cover the margins.
                var numberOfColumns = Math.Floor((Width - 50) / colorSize);
                int prevRowNum = -1;
                int prevColNum = -1;
                for (var i = 0; i < _viewModel.Colors.Count; i++)
                {
                    // With 6 columns, index 7 gives row floor(7 / 6) = 1 and column 7 - 6 = 1,
                    // which is placed at grid column 2.
                    int rowNum = (int)Math.Floor(i / numberOfColumns);
                    int colNum = (int)Math.Floor(i - (rowNum * numberOfColumns));

                    if (rowNum != prevRowNum)
                    {
                        // A new 52-unit row is added the first time each row number appears, since
                        // indices come in ascending order.
                        _colorContainer.RowDefinitions.Add(new RowDefinition { Height = colorSize });
                        prevRowNum = rowNum;
                    }

                    if (colNum != prevColNum && rowNum == 0)
                    {
                        // Columns are created only while filling row 0. Inserting at index 1 keeps
                        // the trailing star column last, and all inserted columns are 52 wide.
                        _colorContainer.ColumnDefinitions.Insert(1, new ColumnDefinition { Width = colorSize });
                        prevColNum = colNum;
                    }

                    var color = _viewModel.Colors[i];
                    var colorView = CreateColorCircle();
                    // The colour goes on the inner BoxView; ColorCode is prefixed with "#" before
                    // parsing.
                    colorView.Content.BackgroundColor = Color.FromArgb($"#{color.ColorCode}");
                    colorView.SetDescription(color.Name);
                    colorView.SetAccessibilityRole(Controls.Helpers.Accessibility.AccessibilityViewType.Button);
                    // The colour model is the command parameter, so the command receives exactly
                    // the item that was tapped.
                    var gestureRecognizer = new Microsoft.Maui.Controls.TapGestureRecognizer { CommandParameter = color, Command = _viewModel.ColorSelectedCommand };
                    colorView.GestureRecognizers.Add(gestureRecognizer);
                    colorView.SetAndroidAction(() =>
                    {
                        _viewModel.ColorSelectedCommand.Execute(color);
                    });
                    var contentView = new ContentView
                    {
                        Content = colorView,
                        HeightRequest = colorSize,
                        WidthRequest = colorSize,
                        IsClippedToBounds = false,
                        Padding = new Microsoft.Maui.Thickness(2)
                    };
                    // Dictionary.Add throws if the same colour model appears twice. That exception
                    // is logged and rethrown by the catch below.
                    _colors.Add(color, colorView);
                    // colNum + 1 skips the leading star column.
                    _colorContainer.Add(contentView, colNum + 1, rowNum);
                }

            }
            catch (Exception e)
            {
                System.Console.WriteLine(e);
                // A bare throw rethrows after logging and keeps the original stack trace.
                throw;
            }
        }

        void OnColorTapped(ProductColorViewModel model)
        {
            _viewModel.ColorSelectedCommand.TryExecute(model);
        }

        Border CreateColorCircle()
        {
            // A corner radius of 24 on a 48-unit square makes the border a circle. The inner
            // BoxView has 4 units of padding on each side, and its radius of 20 rounds it to
            // match.
            var border = new Border
            {
                HeightRequest = SharedDimens.Spacing48,
                WidthRequest = SharedDimens.Spacing48,
                StrokeThickness = 2,
                Stroke = Colors.Transparent,
                BackgroundColor = Colors.Transparent,
                VerticalOptions = Microsoft.Maui.Controls.LayoutOptions.Center,
                HorizontalOptions = Microsoft.Maui.Controls.LayoutOptions.Center,
                Padding = new Microsoft.Maui.Thickness(4),
                StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle { CornerRadius = new Microsoft.Maui.CornerRadius(SharedDimens.Spacing24) },
                Content = new BoxView
                {
                    CornerRadius = new Microsoft.Maui.CornerRadius(20),
                    Color = Colors.Transparent,
                }
            };


            return border;
        }
    }
}
