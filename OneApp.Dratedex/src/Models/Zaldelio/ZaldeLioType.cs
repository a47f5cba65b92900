/*
 * MobileMic and LaptopCamera alias ZaldeLio90 (1) and ZaldeLio50 (2).
 */
namespace OneApp.Dratedex.Models.Zaldelio;

public enum ZaldeLioType
{
    Unknown,
    ZaldeLio90,
    ZaldeLio50,
    MobileMic = ZaldeLio90,
    LaptopCamera = ZaldeLio50,
}
