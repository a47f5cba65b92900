/*
 * Bond states; each alias below shares the value it names.
 */
namespace OneApp.SharedPortableAudio.Models;

public enum AppBleBondStatus
{
    Unknown,
    None,
    Bonding,
    Bonded,
    NotSupported,
    BondedOsBond = Bonded,
    NoneButBondable = None,
    NotRequired = NotSupported
}
