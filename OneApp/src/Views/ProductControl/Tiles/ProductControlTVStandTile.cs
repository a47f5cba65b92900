using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Models.Images;
using OneApp.ViewModels.ProductControl.Tiles;
using OneApp.Views.ProductControl.Tiles.Base;
using OneApp.Views.TVStand;

namespace OneApp.Views.ProductControl.Tiles;

/// <summary>
/// Stand tile: hold-to-move buttons that turn the TV stand left and right, a step on press and a
/// continuous move when held, stopping on release. The buttons take their touch handlers on load
/// and drop them on unload.
/// </summary>
public class ProductControlTVStandTile : ProductControlTileBase
{
    private readonly TVStandMoveButton _moveLeft = new TVStandMoveButton(ImageType.CompassMaskLarge_LeftActive);
    private readonly TVStandMoveButton _moveRight = new TVStandMoveButton(ImageType.CompassMaskLarge_RightActive);

    public ProductControlTVStandTile(ProductControlTVStandTileViewModel viewModel) : base(viewModel)
    {
        _moveLeft.HorizontalOptions = LayoutOptions.Start;
        _moveLeft.MoveCommand = new RelayCommand(() => viewModel.MoveLeftAsync(false));
        _moveLeft.ContinousMoveCommand = new RelayCommand(() => viewModel.MoveLeftAsync(true));
        _moveLeft.StopCommand = new RelayCommand(() => viewModel.StopMoveAsync());

        _moveRight.HorizontalOptions = LayoutOptions.End;
        _moveRight.MoveCommand = new RelayCommand(() => viewModel.MoveRightAsync(false));
        _moveRight.ContinousMoveCommand = new RelayCommand(() => viewModel.MoveRightAsync(true));
        _moveRight.StopCommand = new RelayCommand(() => viewModel.StopMoveAsync());

        var grid = new Grid
        {
            ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Star)),
        };
        grid.Add(_moveLeft, 0);
        grid.Add(_moveRight, 1);
        grid.SetBinding(IsEnabledProperty, nameof(ProductControlTVStandTileViewModel.IsEnabled));

        Content = grid;
    }

    public override void OnLoad()
    {
        base.OnLoad();
        _moveLeft.Init();
        _moveRight.Init();
    }

    public override void OnUnload()
    {
        _moveLeft.Dispose();
        _moveRight.Dispose();
        base.OnUnload();
    }
}
