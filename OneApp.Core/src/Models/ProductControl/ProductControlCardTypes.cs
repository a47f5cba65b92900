/*
 * Only three distinct card values exist, 0 to 2; Balance, Playback and SelectInput alias them in
 * order, as do ConnectedSpeakers, SHAPE and USB.
 */
namespace OneApp.Core.Models.ProductControl;

public enum ProductControlCardTypes
{
    ConnectedSpeakersSetup,
    ShapeSetup,
    ConnectedSpeakersUSBSetup,
    Balance = ConnectedSpeakersSetup,
    Playback = ShapeSetup,
    SelectInput = ConnectedSpeakersUSBSetup,
    ConnectedSpeakers = ConnectedSpeakersSetup,
    SHAPE = ShapeSetup,
    USB = ConnectedSpeakersUSBSetup
}
