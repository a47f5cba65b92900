using System.ComponentModel;
using Microsoft.Maui.Controls.Shapes;
using OneApp.Controls.Views.General;
using OneApp.Core.Models.Animation;
using OneApp.Styles;
using OneApp.Syrotec.Api.Anc;
using OneApp.ViewModels.ProductControl.Tiles;
using OneApp.Views.ProductControl.Tiles.Base;

namespace OneApp.Views.ProductControl.Tiles;

/// <summary>
/// Hero tile of the three noise cancellation modes side by side (maximum noise cancellation,
/// neutral, transparent), each showing its step animation. The view model's mode is highlighted;
/// a tap sets that mode on the view model, which writes it to the product.
/// </summary>
public class ProductControlANCHeroTile : ProductControlTileBase
{
    private static readonly BaldwinAncTransparencyMode[] Modes =
    [
        BaldwinAncTransparencyMode.Anc,
        BaldwinAncTransparencyMode.Off,
        BaldwinAncTransparencyMode.Transparency
    ];

    private readonly ProductControlANCHeroTileViewModel _viewModel;
    private readonly Border[] _buttons = new Border[3];

    public ProductControlANCHeroTile(ProductControlANCHeroTileViewModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;

        var grid = new Grid
        {
            ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Star)),
            ColumnSpacing = 8,
            HeightRequest = 120,
        };

        _buttons[0] = CreateButton(0, viewModel.FirstStepAnimation, viewModel.SemanticANCMaxText);
        _buttons[1] = CreateButton(1, viewModel.SecondStepAnimation, viewModel.SemanticANCNeutralText);
        _buttons[2] = CreateButton(2, viewModel.ThirdStepAnimation, viewModel.SemanticANCTransparencyText);
        for (var i = 0; i < _buttons.Length; i++)
        {
            grid.Add(_buttons[i], i);
        }

        Content = grid;
        viewModel.PropertyChanged += OnViewModelPropertyChanged;
        UpdateSelection();
    }

    private Border CreateButton(int index, LottieAnimationTypes animation, string description)
    {
        var button = new Border
        {
            StrokeThickness = 0,
            StrokeShape = new RoundRectangle { CornerRadius = 12 },
            Content = new AppAnimationView { AnimationType = animation, HeightRequest = 64, WidthRequest = 64 },
        };
        SemanticProperties.SetDescription(button, description);
        var tap = new TapGestureRecognizer();
        tap.Tapped += (_, _) => _viewModel.ANCMode = Modes[index];
        button.GestureRecognizers.Add(tap);
        return button;
    }

    private void OnViewModelPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(ProductControlANCHeroTileViewModel.ANCMode))
        {
            MainThread.BeginInvokeOnMainThread(UpdateSelection);
        }
    }

    /// <summary>
    /// Device reports set the mode without a property change, so the highlight is also refreshed
    /// when the tile loads.
    /// </summary>
    public override void OnLoad()
    {
        base.OnLoad();
        UpdateSelection();
    }

    private void UpdateSelection()
    {
        for (var i = 0; i < _buttons.Length; i++)
        {
            _buttons[i].BackgroundColor = Modes[i] == _viewModel.ANCMode ? RalvinexColors.SelectedGrey : RalvinexColors.ActionGrey;
        }
    }
}
