/*
 * Defines charger error codes and a contract that exposes the current code and raises an event
 * when it changes.
 */
namespace OneApp.Core.Interfaces.Product.Battery
{
    public enum ChargerErrorsEnum
    {
        None,
        ChargingInputError = 1,
        ChargingTemperatureError = 101,
        ChargingBatteryError = 102,
        BatteryNotPresent = 103,
        /// <summary>
        /// Each alias shares its value with an earlier member, so NoError is 0 and BatteryMissing
        /// is 103; a switch cannot use both names as case labels.
        /// </summary>
        NoError = None,
        InternalError = ChargingInputError,
        TemperatureFault = ChargingTemperatureError,
        BatteryFault = ChargingBatteryError,
        BatteryMissing = BatteryNotPresent
    }

    public interface IProductChargerManager
    {
        event EventHandler CurrentChargerErrorChanged;

        ChargerErrorsEnum CurrentChargerError { get; }
    }
}
