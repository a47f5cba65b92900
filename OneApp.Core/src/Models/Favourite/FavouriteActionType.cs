/*
 * Favourite action kinds; an unset value defaults to Unknown, zero.
 */
namespace OneApp.Core.Models.Favourite
{
	public enum FavouriteActionType
	{
		Unknown,
		Flow,
		Standby,
		DeezerFlow
	}
}
