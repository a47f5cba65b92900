/*
 * Sources an alarm can use: Bluetooth music or one of two tones, numbered 0 to 2.
 */
namespace OneApp.Play.Api.Alarm;

public enum AlarmSourceType
{
    BluetoothMusic,
    Tone1,
    Tone2
}
