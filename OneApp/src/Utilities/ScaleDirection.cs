/*
 * Which dimension is scaled: height, width, or none.
 */
namespace OneApp.Utilities;

public enum ScaleDirection
{
    None,
    Height,
    Width
}
