/*
 * The scene is nullable, so "not given" differs from every enum value.
 */
using OneApp.Syrotec.Ble.Protocol;

namespace OneApp.Syrotec.Models.ML;

public class MlUserObservation
{
    public audioScenet? AudioScene { get; set; }
    public string Description { get; set; } = string.Empty;
}
