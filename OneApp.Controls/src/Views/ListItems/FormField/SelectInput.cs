/*
 * Select-style input made of a single row. The bound Value is shown as text, and a bound
 * SelectIcon image sits in a 40-unit column. A tap anywhere on the row runs OpenSelectCommand, and
 * the inherited IsActive state follows IsOpen.
 */
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;

namespace OneApp.Controls.Views.ListItems.FormField;

public class SelectInput : InputBase
{
    public SelectInput()
    {
        SetupInput();
    }
        
    private void SetupInput()
    {
        var grid = new Grid
        {
            RowDefinitions = new RowDefinitionCollection
            {
                new RowDefinition{Height = GridLength.Star}
            },
            ColumnDefinitions = new ColumnDefinitionCollection
            {
                new ColumnDefinition{Width = GridLength.Star},
                new ColumnDefinition{Width = 40}
            }
        };
            
        var label = new B11Label
        {
            Margin = new Thickness(16, 0),
            VerticalTextAlignment = TextAlignment.Center,
        };
        label.SetBinding(Label.TextProperty, "Value");
        Grid.SetColumn(label, 0);
            
        var image = new CustomImage
        {
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
        };
        image.SetBinding(CustomImage.LocalImageProperty,"SelectIcon");
        Grid.SetColumn(image, 1);
            
        var tapGesture = new TapGestureRecognizer();
        tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, "OpenSelectCommand");
            
        // Attached to the whole grid, so tapping either the label or the icon runs the command.
        grid.GestureRecognizers.Add(tapGesture);
            
        grid.Children.Add(label);
        grid.Children.Add(image);
        Children.Add(grid);
            
        // Bound by path to the inherited context, so IsOpen on the view model drives the base
        // class's IsActive.
        this.SetBinding(InputBase.IsActiveProperty, "IsOpen");
    }
}
