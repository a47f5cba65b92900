/*
 * Gives a listening-mode feature its name and its runtime Type.
 */
namespace OneApp.Core.Interfaces.Product.SoundMode
{
    public interface IListeningModeFeatureSettings
    {
        string Name { get; }

        Type FeatureType { get; }
    }
}
