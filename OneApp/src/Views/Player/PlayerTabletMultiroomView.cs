using OneApp.ViewModels.Multiroom;

namespace OneApp.Views.Player;

/// <summary>
/// The multiroom list beside the tablet player; the player sets its columns by orientation.
/// </summary>
public class PlayerTabletMultiroomView : PlayerMultiroomViewBase
{
    public PlayerTabletMultiroomView(PlayerMultiroomViewModel viewModel) : base(viewModel, 1)
    {
    }

    public int SetColumns
    {
        set => Layout.Span = value;
    }

    public Task SetMultiroomProductsAsync() => LoadProductsAsync();
}
