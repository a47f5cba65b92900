/*
 * Shows a cell with a Lottie-style animation on the left, text spread across the full width, and
 * an optional description in a second row. The animation type comes from the binding context
 * through the cell's own Icon property. Each change to Icon sets the type and starts playback. A
 * tap replays the animation, runs the view model's ParentCommand and then hands over to the base
 * SelectableCell handler. Selection highlighting of the text is switched off.
 */
using System.Runtime.CompilerServices;
using OneApp.Controls.Converters;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Labels;
using OneApp.Core.Models.Animation;
using OneApp.Utilities.Extensions;

namespace OneApp.Controls.Views.SelectableCells;

public class SelectableAnimationCell : SelectableCell
{
    public static readonly BindableProperty IconProperty = BindableProperty.Create("Icon",
        typeof(LottieAnimationTypes), typeof(SelectableAnimationCell), propertyChanged: null);

    /// <summary>
    /// The instance created by this initializer is replaced in SetupGrid before anything is added
    /// to the grid.
    /// </summary>
    private AppAnimationView _icon = new();

    public SelectableAnimationCell()
    {
        HeightRequest = 64;
        SetupGrid();
    }

    public LottieAnimationTypes? Icon
    {
        get => (LottieAnimationTypes)GetValue(IconProperty);
        set => SetValue(IconProperty, value);
    }

    protected override void OnTapGesture(object sender, EventArgs e)
    {
        // The animation plays first, and ParentCommand then runs through TryExecute for a
        // SelectableAnimationCellViewModel context. Last, the base handler applies its own enabled
        // check, feedback and Command.
        _icon?.Play();
        if (BindingContext is ViewModels.SelectableCells.SelectableAnimationCellViewModel
            selectableAnimationCellViewModel)
            selectableAnimationCellViewModel.ParentCommand.TryExecute(selectableAnimationCellViewModel
                .CommandParameter);
        base.OnTapGesture(sender, e);
    }

    protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        base.OnPropertyChanged(propertyName);
        // A new Icon value, usually arriving through the binding made in SetupGrid, switches the
        // animation type and plays it at once.
        if (propertyName == "Icon")
            if (Icon.HasValue)
                if (_icon != null)
                {
                    _icon.AnimationType = Icon.GetValueOrDefault();
                    _icon.Play();
                }
    }

    /// <summary>
    /// Left empty so that selection changes neither font nor colour. A SelectedTextColor change
    /// still reaches the base's SetSelectedTextColorToTextColor while the cell is selected.
    /// </summary>
    protected override void SetIsSelectedToTextColor()
    {
        //Don't do any highlight
    }

    private void SetupGrid()
    {
        Grid.ColumnDefinitions = new ColumnDefinitionCollection
            { new() { Width = 60 }, new() { Width = GridLength.Star } };
        Grid.RowDefinitions = new RowDefinitionCollection
            { new() { Height = GridLength.Star }, new() { Height = GridLength.Star } };

        _icon = new AppAnimationView
        {
            AutoPlay = false,
            WidthRequest = 40,
            HeightRequest = 40,
            VerticalOptions = LayoutOptions.CenterAndExpand,
            HorizontalOptions = LayoutOptions.Center,
            InputTransparent = true
        };
        // Binds the cell's own Icon to the Icon property of the binding context, which is what
        // drives OnPropertyChanged above.
        this.SetBinding(IconProperty, nameof(Icon));
        Grid.SetRowSpan((BindableObject)_icon, 2);
        Grid.Children.Add(_icon);

        var underIcon = new B21Label
        {
            HorizontalOptions = LayoutOptions.Center, HorizontalTextAlignment = TextAlignment.Center,
            InputTransparent = true, Margin = 0
        };
        // Description decides whether CellText spans both rows centred or sits at the bottom of
        // row 0 above the description label.
        var rowSpanBinding = new Binding(nameof(ViewModels.SelectableCells.SelectableAnimationCellViewModel.Description),
            converter: new ObjectToObjectConverter { TrueObject = 2, FalseObject = 1 });
        var verticalOptionBinding = new Binding(nameof(ViewModels.SelectableCells.SelectableAnimationCellViewModel.Description),
            converter: new ObjectToObjectConverter
                { TrueObject = LayoutOptions.Center, FalseObject = LayoutOptions.End });
        CellText.SetBinding(Grid.RowSpanProperty, rowSpanBinding);
        CellText.SetBinding(VerticalOptionsProperty, verticalOptionBinding);

        // CellText is moved to column 0 and spans both columns with zero margin, replacing the
        // base's 60-unit side margins so the text centres across the full width.
        Grid.SetColumn((BindableObject)CellText, 0);
        Grid.SetColumnSpan((BindableObject)CellText, 2);

        CellText.Margin = 0;

        underIcon.SetBinding(Microsoft.Maui.Controls.Label.TextProperty, nameof(ViewModels.SelectableCells.SelectableAnimationCellViewModel.Description));
        underIcon.VerticalOptions = LayoutOptions.Start;
        // The description label fills row 1 across both columns and hugs the top of that row,
        // directly under the text.
        Grid.SetRow((BindableObject)underIcon, 1);
        Grid.SetColumnSpan((BindableObject)underIcon, 2);
        Grid.Children.Add(underIcon);
    }
}
