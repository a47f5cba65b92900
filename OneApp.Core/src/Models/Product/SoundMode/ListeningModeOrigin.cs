/*
 * Listening mode origins; System is an alias that shares Default's value, 0.
 */
namespace OneApp.Core.Models.Product.SoundMode;

public enum ListeningModeOrigin
{
    Default,
    User,
    Edited,
    Custom,
    Factory,
    IxsavexPosition,
    Modified,
    System = Default
}
