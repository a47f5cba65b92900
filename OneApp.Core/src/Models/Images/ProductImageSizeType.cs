/*
 * Three image sizes with values pinned to 0, 1 and 2.
 */
namespace OneApp.Core.Models.Images 
{
	public enum ProductImageSizeType
	{
		ThumbSize = 0,
		PreviewSize = 1,
		FullScreenSize = 2
	}
}
