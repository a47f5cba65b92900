/*
 * Display details of a DLNA server: its name, image and maker.
 */
namespace OneApp.Sources.Dlna.Models.Interfaces
{
    public interface IDlnaServerModel
    {
        string FriendlyName { get; }

        string ImageUrl { get; }

        string ManufacturerName { get; }
    }
}
