/*
 * Builds a 64-unit-high rounded cell for an alarm with three columns: an image, a title over a day
 * indicator, and a switch. The base SelectableCell constructor runs first and creates the grid,
 * the tap handling and CellText. The Setup methods then rebuild the grid layout and add their
 * controls to that same grid. Every binding path is resolved against a
 * SelectableAlarmCellViewModel binding context, and a tap is handed to that view model instead of
 * the base handler.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using OneApp.Controls.Converters;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Styles;
using OneApp.Utilities.Extensions;
using CommunityToolkit.Maui.Converters;

namespace OneApp.Controls.Views.SelectableCells;

public class SelectableAlarmCell : SelectableCell
{
    private B22Label _switchTitle;

    public SelectableAlarmCell()
    {
        HeightRequest = 64;
        StrokeShape = new RoundRectangle { CornerRadius = 16 };
        // The base constructor has already filled the grid, so SetupGrid replaces its row and
        // column definitions. The subtitle row the base defined is then no longer part of this
        // layout.
        SetupGrid();
        SetupLeftImage();
        SetupText();
        SetupSwitch();
    }

    /// <summary>
    /// This replaces the base handler entirely, so there is no enabled check, haptic feedback or
    /// fade here. Only a SelectableAlarmCellViewModel context is acted on: its Command goes through
    /// TryExecute with CommandParameter, and OnCellSelected is called after that.
    /// </summary>
    protected override void OnTapGesture(object sender, EventArgs e)
    {
        if (BindingContext is not ViewModels.SelectableCells.SelectableAlarmCellViewModel
            selectableAlarmCellViewModel)
            return;
        selectableAlarmCellViewModel.Command.TryExecute(selectableAlarmCellViewModel.CommandParameter);
        selectableAlarmCellViewModel.OnCellSelected();
    }

    private void SetupGrid()
    {
        // Column 0 is a fixed 60 units for the image, column 1 takes the remaining width for the
        // text, and column 2 sizes to the switch. The two equal rows hold the title and the day
        // indicator.
        Grid.ColumnDefinitions = new ColumnDefinitionCollection
        {
            new() { Width = 60 }, new() { Width = GridLength.Star }, new() { Width = GridLength.Auto }
        };
        Grid.RowDefinitions = new RowDefinitionCollection
            { new() { Height = new GridLength(1, GridUnitType.Star) }, new() { Height = new GridLength(1, GridUnitType.Star) } };
        Grid.ColumnSpacing = 8;
        Grid.RowSpacing = 0;
    }

    private void SetupLeftImage()
    {
        var leftImageFrame = new Frame
        {
            Padding = 0, HasShadow = false, CornerRadius = 8, WidthRequest = 40, HeightRequest = 40,
            HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center,
            Margin = new Thickness(4, 0, 0, 0)
        };
        Grid.Children.Add(leftImageFrame);
        // The 40x40 image frame sits in column 0 and spans both rows, so it stays vertically
        // centred whatever the text rows hold.
        Grid.SetRowSpan((BindableObject)leftImageFrame, 2);

        var leftImage = new CustomImage
        {
            Aspect = Aspect.AspectFill,
        };

        leftImage.SetBinding(Microsoft.Maui.Controls.Image.SourceProperty, nameof(ViewModels.SelectableCells.SelectableAlarmCellViewModel.LeftImageSource));
        leftImage.SetBinding(CustomImage.LocalImageProperty,
            nameof(ViewModels.SelectableCells.SelectableAlarmCellViewModel.LeftImageType));
        leftImageFrame.Content = leftImage;
    }

    private void SetupText()
    {
        _switchTitle = new B22Label
        {
            VerticalOptions = LayoutOptions.End, HorizontalOptions = LayoutOptions.StartAndExpand, Margin = 0,
            InputTransparent = true
        };
        Grid.SetColumn((BindableObject)_switchTitle, 1);
        Grid.Children.Add(_switchTitle);
        _switchTitle.SetBinding(Microsoft.Maui.Controls.Label.TextProperty,
            nameof(ViewModels.SelectableCells.SelectableAlarmCellViewModel.SwitchTitle));
        // ActiveDays chooses the title layout through the converter. One outcome lets the title
        // span both rows, centred. The other keeps it in row 0, pushed to the bottom just above
        // the day indicator in row 1.
        var rowSpanBinding = new Binding(nameof(ViewModels.SelectableCells.SelectableAlarmCellViewModel.ActiveDays),
            converter: new ObjectToObjectConverter { TrueObject = 2, FalseObject = 1 });
        var verticalOptionBinding = new Binding(nameof(ViewModels.SelectableCells.SelectableAlarmCellViewModel.ActiveDays),
            converter: new ObjectToObjectConverter
                { TrueObject = LayoutOptions.Center, FalseObject = LayoutOptions.End });
        _switchTitle.SetBinding(Grid.RowSpanProperty, rowSpanBinding);
        _switchTitle.SetBinding(VerticalOptionsProperty, verticalOptionBinding);

        // The base label is hidden because _switchTitle shows this cell's text instead.
        CellText.IsVisible = false;

        var activeDayIndicator = new AlarmDayIndicator(false, 16);
        activeDayIndicator.SetBinding(AlarmDayIndicator.ActiveDaysProperty,
            nameof(ViewModels.SelectableCells.SelectableAlarmCellViewModel.ActiveDays));
        activeDayIndicator.SetBinding(AlarmDayIndicator.FirstDayOfWeekProperty,
            nameof(ViewModels.SelectableCells.SelectableAlarmCellViewModel.FirstDayOfWeek));
        // The indicator sits under the title in row 1 of the text column and takes its days and
        // week start from the view model.
        Grid.SetRow((BindableObject)activeDayIndicator, 1);
        Grid.SetColumn((BindableObject)activeDayIndicator, 1);
        Grid.Children.Add(activeDayIndicator);
    }

    private void SetupSwitch()
    {
        var switchToggle = new Switch
        {
            OnColor = RalvinexColors.RalvinexYellow,
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Center,
            Margin = new Thickness(0, 0, 16, 0)
        };
        //Bind to is Visible and is value
        switchToggle.SetBinding(Switch.IsToggledProperty,
            nameof(ViewModels.SelectableCells.SelectableAlarmCellViewModel.Value));
        // Switch.IsToggled binds two-way by default, so toggling the switch writes back to Value.
        // Visibility is that same Value passed through IsNotNullConverter.
        switchToggle.SetBinding(IsVisibleProperty, nameof(ViewModels.SelectableCells.SelectableAlarmCellViewModel.Value),
            converter: new IsNotNullConverter());
        Grid.SetColumn((BindableObject)switchToggle, 2);
        // The switch spans both rows of the last column, so it stays centred against the whole
        // cell height.
        Grid.SetRowSpan((BindableObject)switchToggle, 2);
        Grid.Children.Add(switchToggle);
    }
}
