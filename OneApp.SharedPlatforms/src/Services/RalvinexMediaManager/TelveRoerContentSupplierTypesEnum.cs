/*
 * Content supplier types; the CONTENT_SUPPLIER_TYPE_TIDAL alias shares Tidal's value, which is 0.
 */
namespace OneApp.SharedPlatforms.Services.RalvinexMediaManager;

public enum TelveRoerContentSupplierTypesEnum
{
    Tidal,
    Deezer,
    TuneIn,
    CONTENT_SUPPLIER_TYPE_TIDAL = Tidal
}
