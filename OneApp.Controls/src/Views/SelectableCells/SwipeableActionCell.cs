/*
 * Builds a taller swipeable cell with three columns. Column 0 holds the text, whose colour follows
 * IsAvailable; column 1 holds a looping animation; column 2 holds a font icon. The animation and
 * icon each come from a SwipeableActionCellViewModel member. All three children ignore touches, so
 * taps reach the cell and its swipe view.
 */
using CommunityToolkit.Maui.Converters;

using OneApp.Controls.ViewModels.SelectableCells;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Labels;
using Microsoft.Maui.Controls.Shapes;

namespace OneApp.Controls.Views.SelectableCells;

/// <summary>
/// Taller swipeable cell laid out as text, animation and right icon across three columns.
/// </summary>
public class SwipeableActionCell : SwipeableCell
{
    public SwipeableActionCell()
    {
        HeightRequest = 64;
        // Radius 16 goes on the outer border only; the inner frame built by SwipeableCell keeps
        // its own radius of 8.
        StrokeShape = new RoundRectangle
        {
            CornerRadius = 16,
        };
        // The grid is configured before any child is added so that column indexes 1 and 2 exist.
        SetupGrid();
        SetupCellText();
        SetupAnimation();
        SetupRightImage();
    }

    private void SetupGrid()
    {
        Grid.ColumnDefinitions = new ColumnDefinitionCollection
        {
            new ColumnDefinition
            {
                // The auto width fits the text, so the star column 1 gets whatever space is left
                // for the animation.
                Width = GridLength.Auto,
            },
            new ColumnDefinition
            {
                Width = GridLength.Star
            },
            new ColumnDefinition
            {
                Width = GridLength.Auto
            },
        };
    }

    private void SetupCellText()
    {
        CellText.HorizontalOptions = LayoutOptions.StartAndExpand;
        CellText.Margin = new Thickness(16, 14, 0, 14);
        CellText.InputTransparent = true;
        // Unavailable items show grey text while staying tappable; only the colour follows
        // IsAvailable.
        CellText.SetBinding(Label.TextColorProperty, nameof(SwipeableActionCellViewModel.IsAvailable), BindingMode.Default, converter: new BoolToObjectConverter()
        {
            TrueObject = OneApp.Styles.RalvinexColors.RalvinexBlack,
            FalseObject = OneApp.Styles.RalvinexColors.MetaGrey,
        });
    }

    private void SetupAnimation()
    {
        // The negative left margin of -8 pulls the animation toward the text, and Infinite makes
        // it loop while shown.
        AppAnimationView iconView = new()
        {
            HeightRequest = 36,
            WidthRequest = 36,
            HorizontalOptions = LayoutOptions.StartAndExpand,
            VerticalOptions = LayoutOptions.Center,
            RepeatMode = MPowerKit.Lottie.RepeatMode.Infinite,
            Margin = new Thickness(-8f, 0, 0, 0),
            InputTransparent = true,
        };
        iconView.SetBinding(AppAnimationView.AnimationTypeProperty, nameof(SwipeableActionCellViewModel.Animation), BindingMode.Default);

        Grid.SetColumn((BindableObject)iconView, 1);
        Grid.Children.Add(iconView);
    }

    private void SetupRightImage()
    {
        FontImageView rightImage = new()
        {
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Center,
            InputTransparent = true,
            Margin = new Thickness(0, 0, 16, 0)
        };
        rightImage.SetBinding(FontImageView.FontImageProperty, nameof(SwipeableActionCellViewModel.RightFontImage), BindingMode.Default);

        // Column 2 is auto width, so the icon's width plus its 16 right margin is taken from the
        // star column.
        Grid.SetColumn((BindableObject)rightImage, 2);
        Grid.Children.Add(rightImage);
    }
}
