/*
 * Favourite selection kinds; Unknown is zero, so an unset value reads as Unknown.
 */
namespace OneApp.Core.Models.Favourite
{
	public enum FavoriteSelectionTypes
	{
		Unknown,
		Source,
		Radio,
		DeezerFlow,
		Playlist,
		Standby,
		Action,
		DeezerPlaylist,
		FavoritePlaylist,
		FavoriteRadio,
		NetRadio,
		TidalPlaylist,
		TuneInRadio
	}
}
