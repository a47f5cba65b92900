/*
 * Enums for a connected-speaker cell: the speaker's connection type, and the cell's current setup
 * state.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Utilities;
using OneApp.Interfaces;

namespace OneApp.ViewModels.ConnectedSpeakers;

public enum ConnectedSpeakerCellType
{
    Unknown,
    Wisa,
    Powerlink,
    ThirdParty,
    DigitalPowerlink
}

public enum SpeakerState
{
    Disabled,
    Idle,
    Configuring,
    SoundTesting,
    Loading,
    Done
}
