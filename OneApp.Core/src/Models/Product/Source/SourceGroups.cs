/*
 * Source groups numbered 0 to 14; Netradio is an alias equal to NetRadio, value 5.
 */
namespace OneApp.Core.Models.Product.Source;

public enum SourceGroups
{
    Unknown,
    Soundbar,
    TVHDMIInputs,
    Music,
    TVSources,
    NetRadio,
    Other,
    HDMI,
    HDMICec,
    HDMITVs,
    LivePlayer,
    MainTV,
    TV,
    TVHdmiInput,
    TuneInRadio,
    Netradio = NetRadio
}
