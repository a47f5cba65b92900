/*
 * Read-only row that shows a time, an event and a side in three columns of an inner padded grid.
 * It has a transparent background instead of the base grey.
 */
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.Views.Labels;

namespace OneApp.Controls.Views.ListItems.Actions;

public class DiagnosticActionCell : ActionCellBase
{
    private DiagnosticActionCellViewModel _viewModel;

    public DiagnosticActionCell(DiagnosticActionCellViewModel vm)
    {
        // Set before CreateUI, which reads Event and Side from the stored field.
        this.BindingContext = vm;
        _viewModel = vm;
        CreateUI();
    }

    private void CreateUI()
    {
        this.BackgroundColor = Colors.Transparent;

        // Auto, Star, Auto: the time and side take their natural width and the event fills the
        // rest.
        var grid = new Grid
        {
            Padding = new Thickness(8),
            ColumnDefinitions = new ColumnDefinitionCollection
            {
                new ColumnDefinition { Width = GridLength.Auto },
                new ColumnDefinition { Width = GridLength.Star },
                new ColumnDefinition { Width = GridLength.Auto }
            },
            RowDefinitions = new RowDefinitionCollection
            {
                new RowDefinition { Height = GridLength.Auto },
            }
        };

        this.Children.Add(grid);

        var timeLabel = new B22Label
        {
            Padding = new Thickness(0, 0, 4, 0),
        };
        // Time is bound and follows changes. Event and Side are copied once at construction and
        // keep those values.
        timeLabel.SetBinding(Label.TextProperty, "Time");

        var eventLabel = new B22Label
        {
            Text = _viewModel.Event
        };

        var channelLabel = new B22Label
        {
            Text = _viewModel.Side
        };
        
        grid.Children.Add(timeLabel);
        
        Grid.SetColumn(eventLabel, 1);
        grid.Children.Add(eventLabel);
        
        Grid.SetColumn(channelLabel, 2);
        grid.Children.Add(channelLabel);
    }
}
