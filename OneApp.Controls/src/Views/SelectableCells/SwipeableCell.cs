/*
 * Wraps the selectable cell's grid in a rounded frame inside a SwipeView and fills the right swipe
 * items from the view model. When the binding context becomes a SelectableCellViewModel, each
 * entry in RightSwipeItems becomes a coloured icon item. Items marked DismissOnInvoked also run
 * the view model's Command when invoked. Selection colour is painted on the inner frame, and the
 * handlers on those items are detached and reattached as the cell leaves and rejoins the visual
 * tree.
 */
using System.Runtime.CompilerServices;
using System.Windows.Input;

using OneApp.Controls.ViewModels.SelectableCells;
using OneApp.Controls.Views.General;
using OneApp.Core.Models.FontImage;
using OneApp.Styles;
using Microsoft.Maui.Controls.Shapes;

namespace OneApp.Controls.Views.SelectableCells;

public class SwipeableCell : SelectableCell
{
    private Border _backgroundFrame = new();
    private SwipeView _swipeView = new();
    /// <summary>
    /// Holds the items whose Invoked event is wired to Item_Invoked, so that OnParentSet can detach
    /// and reattach the handler.
    /// </summary>
    private List<SwipeItemView> _dismissingItems = [];

    public SwipeableCell()
    {
        SetupSwipeView();
    }

    /// <summary>
    /// Base is called first; the colour also goes on the inner frame, because the swipe view
    /// covers the outer border.
    /// </summary>
    protected override void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        base.OnPropertyChanged(propertyName);

        if(propertyName == nameof(IsEnabled))
        {
            SetEnabledOpacity();
        }

        if(propertyName == nameof(IsSelected))
        {
            SetIsSelectedToTextColor();
            // The frame is painted immediately, while the base class still animates the outer
            // border.
            _backgroundFrame.BackgroundColor = IsSelected
                ? SelectedBackgroundColor
                : RalvinexColors.ActionGrey;
        }

        if(propertyName == nameof(SelectedTextColor))
        {
            SetSelectedTextColorToTextColor();
        }

        // This is needed because the base class does not repaint on this property, so the frame
        // picks up a new highlight colour even while the cell is already selected.
        if(propertyName == nameof(SelectedBackgroundColor))
        {
            _backgroundFrame.BackgroundColor = IsSelected
                ? SelectedBackgroundColor
                : RalvinexColors.ActionGrey;
        }
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        // A null RightSwipeItems leaves the previous swipe items and enabled state as they were.
        if(BindingContext is SelectableCellViewModel vm && vm.RightSwipeItems != null)
        {
            SwipeItems items = [];
            _dismissingItems = [];

            foreach(SwipeItemViewModel item in vm.RightSwipeItems)
            {
                SwipeItemView view = GetSwipeItemView(item.Image, item.BackgroundColor, item.Command, item.CommandParameter, item.IconPositionNearCell);
                if(item.DismissOnInvoked is true)
                {
                    view.Invoked += Item_Invoked;
                    _dismissingItems.Add(view);
                }
                items.Add(view);
            }

            // Swiping is allowed only if at least one item has a command; GetSwipeItemView also
            // hides any item without one.
            _swipeView.IsEnabled = vm.RightSwipeItems.Any(x => x.Command != null);
            _swipeView.RightItems = items;
        }
    }

    protected override void OnParentSet()
    {
        base.OnParentSet();
        // On removal from the tree, the Invoked handlers are detached so the items do not keep the
        // cell alive; they are attached again when the cell is added again.
        foreach(SwipeItemView item in _dismissingItems)
        {
            item.Invoked -= Item_Invoked;
            // Detaching first means the handler is attached at most once, however often the parent
            // changes.
            if(Parent != null) item.Invoked += Item_Invoked;
        }
    }

    private void Item_Invoked(object? sender, EventArgs e)
    {
        if(BindingContext is SelectableCellViewModel vm)
        {
            // The view model's own Command runs with no parameter, in addition to the item's
            // Command and CommandParameter.
            vm.Command?.Execute(null);
        }
    }

    private void SetupSwipeView()
    {
        _backgroundFrame.BackgroundColor = RalvinexColors.ActionGrey;
        _backgroundFrame.Content = Grid;
        _backgroundFrame.StrokeThickness = 0;
        _backgroundFrame.StrokeShape = new RoundRectangle
        {
            CornerRadius = 8,
        };
        _backgroundFrame.Padding = new Thickness(0);
        _swipeView = new SwipeView
        {
            Content = _backgroundFrame
        };
        Content = _swipeView;
    }

    /// <summary>
    /// Each item is 72 wide. iconNearCell pins the icon to the start edge, next to the cell,
    /// instead of centring it, and the -10 left padding shifts the content 10 units left.
    /// </summary>
    private SwipeItemView GetSwipeItemView(FontImageEnum fontImage, Color backgroundColour, ICommand? command, object? commandParameter, bool iconNearCell = false)
    {
        FontImageView fontImageView = new()
        {
            HorizontalOptions = iconNearCell ? LayoutOptions.Start : LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            FontImage = fontImage,
            TextColor = RalvinexColors.RalvinexWhite,
            Margin = new Thickness(10, 0, 0, 0),
            InputTransparent = true
        };

        Border backGround = new()
        {
            BackgroundColor = backgroundColour,
            WidthRequest = 72,
            Content = fontImageView,
        };

        return new SwipeItemView
        {
            Content = backGround,
            Padding = new Thickness(-10, 0, 0, 0),
            Command = command,
            CommandParameter = commandParameter,
            IsVisible = command != null
        };
    }
}
