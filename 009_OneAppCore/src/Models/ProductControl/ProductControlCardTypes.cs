namespace OneApp.Core.Models.ProductControl;

/// <summary>
/// Values are implicit from zero in declaration order.
/// </summary>
public enum ProductControlCardTypes
{
    ConnectedSpeakersSetup,
    ShapeSetup,
    ConnectedSpeakersUSBSetup,
    Balance,
    Playback,
    SelectInput,
    ConnectedSpeakers = ConnectedSpeakersSetup,
    SHAPE = ShapeSetup,
    USB = ConnectedSpeakersUSBSetup
}
