/*
 * Builds a tappable diagnostics card from a view model: a rounded gray box holding a colored
 * status dot beside a title and a value. The constructor sets the view model as the binding
 * context, creates the dot, lays out the card, then binds the labels to Title and Value, a tap on
 * the tile to TapCommand, and the dot's fill to State. The nested converter turns that state into
 * the dot's color.
 */
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;
using OneApp.Controls.Resources;
using OneApp.Controls.XamlExtensions;
using OneApp.PageModels.Base;
using OneApp.Controls.Views.Labels;
using OneApp.PageModels.Products.Settings.Developer;
using Border = Microsoft.Maui.Controls.Border;
using Colors = Microsoft.Maui.Graphics.Colors;

namespace OneApp.ViewModels.ProductControl.Tiles;

public class DiagnosticsTile: ContentView
{
    private readonly B21Label _titleLabel = new ();
    private readonly B22Label _valueLabel = new();
    /// <summary>
    /// Created in the constructor before SetupUI places it in the grid; SetupBindings later binds
    /// its fill.
    /// </summary>
    private Ellipse _dot;
    
    public DiagnosticsTile(DiagnosticsTileViewModelBase vm)
    {
        BindingContext = vm;
        // SetupUI and SetupBindings both use _dot, so it has to exist before either runs.
        _dot = CreateDot();
        SetupUI();
        SetupBindings();
    }

    private Ellipse CreateDot()
    {
        return new Ellipse
        {
            HeightRequest = 16,
            WidthRequest = 16,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center
        };
    }
    private void SetupUI()
    {
        // Outer Border mimicking state-buttons style
        Border iconBorder = new Border
        {
            HeightRequest = 70,
            WidthRequest = 140,
            Background = Colors.LightGray,
            StrokeShape = new RoundRectangle { CornerRadius = 16 },
            Stroke = Colors.Transparent,
            StrokeThickness = 0,
            Padding = 8,
            Content = new VerticalStackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            }
        };
        
        // Two auto-sized columns and rows: the dot sits in column 0 and spans both rows, so it
        // stays centered beside the title (row 0) and the value (row 1) in column 1.
        Grid grid = new Grid
        {
            Padding = new Thickness(16),
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = GridLength.Auto },
                new ColumnDefinition { Width = GridLength.Auto }
            },
            RowDefinitions =
            {
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto }
            }
        };
        grid.Children.Add(_dot);
        Grid.SetColumn(_dot, 0);
        Grid.SetRow(_dot, 0);
        Grid.SetRowSpan(_dot, 2);
        grid.Children.Add(_titleLabel);
        Grid.SetColumn(_titleLabel, 1);
        Grid.SetRow(_titleLabel, 0);
        grid.Children.Add(_valueLabel);
        Grid.SetColumn(_valueLabel, 1);
        Grid.SetRow(_valueLabel, 1);
        // Replaces the stack layout set in the initializer, leaving the grid as the card's only
        // content.
        iconBorder.Content = grid;

        // Compose the custom template
        Content = iconBorder;
    }

    private void SetupBindings()
    {
        _titleLabel.SetBinding(Label.TextProperty, "Title");
        _valueLabel.SetBinding(Label.TextProperty, "Value");
        var iconBinding = new TapGestureRecognizer();
        iconBinding.SetBinding(TapGestureRecognizer.CommandProperty, "TapCommand");
        
        // Bind the dot color to the state of the ViewModel
        _dot.SetBinding(Ellipse.FillProperty, new Binding 
        { 
            Path = "State",
            Converter = new StateToColorConverter()
        });

        // Attached to the tile itself rather than to a child, so a tap anywhere on the card runs
        // the bound TapCommand.
        GestureRecognizers.Add(iconBinding);
    }
    
    // Converter to convert state to color for the ellipse/dot
    class StateToColorConverter : IValueConverter
    {
        /// <summary>
        /// The value must be a boxed DiagnosticTileStateEnum, because the cast unboxes it.
        /// HighValue and Triggered share green, and any state not listed falls back to gray, like
        /// NotTriggered.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (DiagnosticTileStateEnum)value switch
            {
                DiagnosticTileStateEnum.HighValue => Colors.Green,
                DiagnosticTileStateEnum.MediumValue => Colors.Yellow,
                DiagnosticTileStateEnum.LowValue => Colors.Red,
                DiagnosticTileStateEnum.Triggered => Colors.Green,
                DiagnosticTileStateEnum.NotTriggered => Colors.Gray,
                _ => Colors.Gray
            };
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only state-to-color conversion exists, so the Fill binding has to stay one-way.
            throw new NotSupportedException();
        }
    }
}
