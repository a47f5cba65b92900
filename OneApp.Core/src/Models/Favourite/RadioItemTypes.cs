/*
 * Radio item kinds numbered 0 to 3; an unset value means ImageUrl.
 */
namespace OneApp.Core.Models.Favourite
{
	public enum RadioItemTypes
	{
		ImageUrl,
		LocalImage,
		DeezerRadio,
		WebRadio
	}
}
