/*
 * Curtain positions. Most are tied to the advance angle range noted beside them.
 */
namespace OneApp.Core.Models.Product.Curtain;

public enum CurtainPosition
{
	None,           //initial
	Closed,         //advance = 0°
	Narrow,         //advance = 80° - 100°
	Wide,           //advance = 150° - 180°
	Custom, //advance != (0°, [80°, 100°], [150°, 180°])
	Opened
}
