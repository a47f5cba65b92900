/*
 * TWS write command codes; the first five have explicit hex values, and the rest number on
 * implicitly.
 */
namespace OneApp.Core.Models.TrueWireless;

/// <summary>
/// Write commands for TWS commands. 
/// </summary>
public enum TWSWriteCommand
{
    TWS_Disconnect = 0x00,
    TWS_Master_Pairing = 0x01,
    TWS_Slave_Pairing = 0x02,
    TWS_MAC_Pairing = 0x03,
    TWS_Channel_Switch = 0x04,
    /// <summary>
    /// Continues from 0x04, so this is 5 and UNPAIR ends at 20; Unpair is an alias for it.
    /// </summary>
    CHANNEL_SWITCH_CMD,
    ChangeChannel,
    ChannelSwitch,
    Disconnect,
    EnterPairingMode,
    LeavePairingMode,
    PAIR_PREPARE,
    Pair,
    PairingInitiator,
    Reconnect,
    START_PAIRING,
    SetOwnDeviceSide,
    SetPairingDeviceSide,
    SetToPair,
    SetToSlave,
    UNPAIR,
    Unpair = UNPAIR
}
