using OneApp.ViewModels.Multiroom;

namespace OneApp.Views.Player;

/// <summary>
/// The multiroom list over the phone player, in two columns.
/// </summary>
public class PlayerPhoneMultiroomView : PlayerMultiroomViewBase
{
    public PlayerPhoneMultiroomView(PlayerMultiroomViewModel viewModel) : base(viewModel, 2)
    {
    }

    /// <summary>
    /// The list takes the player's height, so it can scroll within it.
    /// </summary>
    public void SetItemsHeight(double height)
    {
        List.HeightRequest = height;
    }

    public Task SetMultiroomProducts() => LoadProductsAsync();
}
