/*
 * Favourite button animation whose active state stops at 46.2% progress and whose inactive state
 * plays to the end.
 */
using OneApp.Core.Models.Animation;

namespace OneApp.Views.Player.Animations;

public class PlayerFavouriteAnimationView : PlayerBaseAnimationView
{
    public PlayerFavouriteAnimationView() : base(LottieAnimationTypes.PlayerFavorite, 0.462f)
    {
    }
}
