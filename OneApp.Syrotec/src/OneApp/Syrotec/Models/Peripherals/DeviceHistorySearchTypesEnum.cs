/*
 * Undefined is an alias of Na. Both are 0, which is also the default value.
 */
namespace OneApp.Syrotec.Models.Peripherals
{
    public enum DeviceHistorySearchTypesEnum
    {
        Na = 0,
        First = 1,
        Next = 2,
        Undefined = Na
    }
}
