/*
 * Base cell for the selectable views, which places a Grid inside itself as content. The grid holds
 * a centred title label and a subtitle row that is 0 or 22 units high depending on SubTitle. A tap
 * gesture, plus a second action routed to the same handler, dims the grid, runs the view model's
 * Command when CanExecute allows it, and fades back. Changes to IsSelected and SelectedTextColor
 * restyle the title, and an accessibility description is built from both labels and IsSelected.
 * Subclasses reach the layout through the Grid and CellText properties and change behaviour by
 * overriding OnTapGesture and SetIsSelectedToTextColor.
 */
using Microsoft.Maui.Graphics;
using OneApp.Controls.Converters;
using OneApp.Controls.Converters.Accessibility;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Labels;
using OneApp.Styles;
using OneApp.Utilities.Extensions;

namespace OneApp.Controls.Views.SelectableCells;

public class SelectableCell : SelectableCellBase
{
    /// <summary>
    /// The default matches the unselected colour, so a cell with no bound SelectedTextColor looks
    /// the same when selected apart from its font.
    /// </summary>
    public static readonly BindableProperty SelectedTextColorProperty = BindableProperty.Create("SelectedTextColor",
        typeof(Color), typeof(SelectableCell), RalvinexColors.RalvinexBlack);
    private B22Label _cellText;
    private Grid _grid = new();
    private B21Label _subTitle = new();
    private RowDefinition _subTitleRow = new();
    private TapGestureRecognizer _tapGestureRecognizer;

    public SelectableCell()
    {
        _tapGestureRecognizer = new TapGestureRecognizer();
        _tapGestureRecognizer.Tapped += OnTapGesture;
        _grid.GestureRecognizers.Add(_tapGestureRecognizer);

        // Calls OnTapGesture directly with the recognizer's CommandParameter, as a second entry
        // into the same handler alongside the Tapped event.
        _grid.SetAndroidAction(() =>
            OnTapGesture(this, new TappedEventArgs(_tapGestureRecognizer.CommandParameter)));

        _cellText = new B22Label
        {
            Margin = new Thickness(60, 0), HorizontalOptions = LayoutOptions.Center,
            HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center,
            VerticalOptions = LayoutOptions.Center
        };
        _cellText.SetBinding(Microsoft.Maui.Controls.Label.TextProperty,
            nameof(ViewModels.SelectableCells.SelectableCellViewModel.CellText));
        SetBinding(SelectedTextColorProperty, new Binding(nameof(ViewModels.SelectableCells.SelectableCellViewModel.SelectedTextColor)){});

        // Grid returns _grid, so the title goes into row 0, column 0 of the cell's own grid.
        Grid.Add(_cellText, 0, 0);

        _subTitle.Margin = new Thickness(20, 0);
        _subTitle.HorizontalOptions = LayoutOptions.Center;
        _subTitle.HorizontalTextAlignment = TextAlignment.Center;
        _subTitle.VerticalTextAlignment = TextAlignment.Center;
        _subTitle.VerticalOptions = LayoutOptions.Start;
        _subTitle.SetBinding(Microsoft.Maui.Controls.Label.TextProperty,
            nameof(ViewModels.SelectableCells.SelectableCellViewModel.SubTitle));

        // The row starts at height 0. The SubTitle converter then sets it to either 0 or 22, and 0
        // hides the subtitle row.
        _subTitleRow = new RowDefinition { Height = 0 };
        _subTitleRow.SetBinding(RowDefinition.HeightProperty,
            new Binding(nameof(ViewModels.SelectableCells.SelectableCellViewModel.SubTitle),
                converter: new ObjectToObjectConverter { TrueObject = 0, FalseObject = 22 }));

        // SubTitle also moves the title: centred in one case, at the bottom of row 0 just above
        // the subtitle in the other.
        CellText.SetBinding(VerticalOptionsProperty,
            new Binding(nameof(ViewModels.SelectableCells.SelectableCellViewModel.SubTitle),
                converter: new ObjectToObjectConverter
                    { TrueObject = LayoutOptions.Center, FalseObject = LayoutOptions.End }));

        Grid.RowSpacing = 0;
        // Row 0 takes all remaining height. When the subtitle row is 0, the title therefore has
        // the whole 64-unit-style cell height to centre in.
        Grid.RowDefinitions = new RowDefinitionCollection { new() { Height = GridLength.Star }, _subTitleRow };

        Grid.Add(_subTitle, 0, 1);


        // Subclasses change this same grid instance through the Grid property, so their layout
        // edits show up inside this content.
        base.Content = _grid;

        this.SetAccessibilityRole(AccessibilityViewType.Button);

        // The description joins the title text, the subtitle text and IsSelected, read from the
        // binding context, through SemanticTitleValueSelectedConverter. It updates whenever any of
        // the three changes.
        var accessibilityDescriptionBinding = new MultiBinding
        {
            Converter = new SemanticTitleValueSelectedConverter(),
            Bindings = new System.Collections.ObjectModel.Collection<BindingBase>
            {
                new Binding(nameof(Microsoft.Maui.Controls.Label.Text)) 
                    { Source = _cellText },
                new Binding(nameof(Microsoft.Maui.Controls.Label.Text)) 
                    { Source = _subTitle },
                new Binding(nameof(ViewModels.SelectableCells.SelectableCellViewModel.IsSelected)) 
            }
        };

        SetBinding(AccessibilityBehaviour.DescriptionProperty, accessibilityDescriptionBinding);
    }

    public Color SelectedTextColor
    {
        get => (Color)GetValue(SelectedTextColorProperty);
        set => SetValue(SelectedTextColorProperty, value);
    }


    public B22Label CellText
    {
        get => _cellText;
        set => _cellText = value;
    }

    public Grid Grid
    {
        get => _grid;
        set => _grid = value;
    }

    /// <summary>
    /// Runs only for a SelectableCellViewModel context on an enabled cell. The grid drops to
    /// opacity 0.5 instantly (length 0), and the Command runs only if CanExecute returns true; a
    /// null Command counts as false. The grid then fades back to 1 over FadeTo's default length.
    /// </summary>
    protected virtual async void OnTapGesture(object sender, EventArgs e)
    {
        if (BindingContext is not ViewModels.SelectableCells.SelectableCellViewModel
            selectableCellViewModel) return;

        if (!IsEnabled)
            return;

        HapticFeedback.Perform(HapticFeedbackType.Click);
        await _grid.FadeTo(0.5, 0);
        if(selectableCellViewModel.Command?.CanExecute(selectableCellViewModel.CommandParameter) ?? false)
            selectableCellViewModel.Command.Execute(selectableCellViewModel.CommandParameter);
        await _grid.FadeTo(1);
    }

    protected override void OnParentSet()
    {
        base.OnParentSet();
        // Unhooks the tap handler once the cell leaves the tree; it is hooked again if the cell
        // is added again.
        _tapGestureRecognizer.Tapped -= OnTapGesture;
        // Removing before re-adding keeps exactly one subscription, including the one made in the
        // constructor and any move between two parents.
        if (Parent != null) _tapGestureRecognizer.Tapped += OnTapGesture;
    }

    protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
    {
        base.OnPropertyChanged(propertyName);
        // Selection restyles both font and colour, while a colour change only recolours text that
        // is already selected.
        if (propertyName == "IsSelected")
            SetIsSelectedToTextColor();
        else if (propertyName == "SelectedTextColor")
            SetSelectedTextColorToTextColor();
    }


    protected virtual void SetIsSelectedToTextColor()
    {
        // Posted to the main thread, so the style is applied after this call returns rather than
        // inside it. Selected text gets the highlight font and SelectedTextColor; unselected text
        // gets the B21 font in black.
        MainThread.BeginInvokeOnMainThread(() =>
        {
            if (_cellText != null)
            {
                _cellText.FontFamily = IsSelected ? Typography.B22MetaHighlight : Typography.B21MetaFont;
                _cellText.TextColor = IsSelected ? SelectedTextColor : RalvinexColors.RalvinexBlack;
            }
        });
    }


    protected void SetSelectedTextColorToTextColor()
    {
        // Runs synchronously and only while selected. An unselected cell keeps its black text
        // until it is selected again.
        if (_cellText != null && IsSelected) _cellText.TextColor = SelectedTextColor;
    }
}
