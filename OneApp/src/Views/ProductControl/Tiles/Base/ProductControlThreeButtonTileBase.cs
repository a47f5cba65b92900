using System.ComponentModel;
using Microsoft.Maui.Controls.Shapes;
using OneApp.Controls.Views.General;
using OneApp.Core.Models.Animation;
using OneApp.Core.Models.FontImage;
using OneApp.Styles;
using OneApp.ViewModels.ProductControl.Tiles.Base;

namespace OneApp.Views.ProductControl.Tiles.Base;

/// <summary>
/// Tile of three choices side by side, each showing its animation or else its font image. The
/// selected choice (the view model's SelectedId) is highlighted; a tap hands the choice's index to
/// SetSelected. The description names the group for screen readers.
/// </summary>
public abstract class ProductControlThreeButtonTileBase : ProductControlTileBase
{
    private readonly ProductControlThreeButtonTileBaseViewModel _viewModel;
    private readonly Border[] _buttons = new Border[3];

    protected ProductControlThreeButtonTileBase(ProductControlThreeButtonTileBaseViewModel viewModel, string description) : base(viewModel)
    {
        _viewModel = viewModel;

        var grid = new Grid
        {
            ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Star)),
            ColumnSpacing = 8,
            HeightRequest = 64,
        };
        SemanticProperties.SetDescription(grid, description);

        _buttons[0] = CreateButton(0, viewModel.FirstAnimation, viewModel.FirstImage);
        _buttons[1] = CreateButton(1, viewModel.SecondAnimation, viewModel.SecondImage);
        _buttons[2] = CreateButton(2, viewModel.ThirdAnimation, viewModel.ThirdImage);
        for (var i = 0; i < _buttons.Length; i++)
        {
            grid.Add(_buttons[i], i);
        }

        Content = grid;
        viewModel.PropertyChanged += OnViewModelPropertyChanged;
        UpdateSelection();
    }

    private Border CreateButton(int index, LottieAnimationTypes? animation, FontImageEnum? image)
    {
        View content = animation is LottieAnimationTypes animationType
            ? new AppAnimationView { AnimationType = animationType, HeightRequest = 40, WidthRequest = 40 }
            : new FontImageView { FontImage = image ?? default, FontSize = 24, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };

        var button = new Border
        {
            StrokeThickness = 0,
            StrokeShape = new RoundRectangle { CornerRadius = 12 },
            Content = content,
        };
        var tap = new TapGestureRecognizer();
        tap.Tapped += (_, _) => _viewModel.SetSelected(index);
        button.GestureRecognizers.Add(tap);
        return button;
    }

    private void OnViewModelPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(ProductControlThreeButtonTileBaseViewModel.SelectedId))
        {
            MainThread.BeginInvokeOnMainThread(UpdateSelection);
        }
    }

    private void UpdateSelection()
    {
        for (var i = 0; i < _buttons.Length; i++)
        {
            _buttons[i].BackgroundColor = i == _viewModel.SelectedId ? RalvinexColors.SelectedGrey : RalvinexColors.ActionGrey;
        }
    }
}
