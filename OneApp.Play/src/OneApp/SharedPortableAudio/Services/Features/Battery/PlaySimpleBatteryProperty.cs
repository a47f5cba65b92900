/*
 * Turns a Bluetooth LE characteristic's value into a read-only integer taken from its first byte.
 */
using System;
using System.Threading.Tasks;
using OneApp.SharedPortableAudio.Services;
using OneApp.SharedPortableAudio.Models;
using Plugin.BLE.Abstractions.Contracts;

namespace OneApp.SharedPortableAudio.Services.Features.Battery
{
    public class PlaySimpleBatteryProperty : SimpleProperty<int>
    {
        public PlaySimpleBatteryProperty(Func<Task<ICharacteristic>> characteristicTask) 
            : base(characteristicTask)
        {
        }

        protected override int InnerRead(byte[] data)
        {
            // An empty payload yields 0 instead of an index error; otherwise the byte is unsigned,
            // giving 0–255, e.g. {0x4B} gives 75.
            if (data.Length < 1)
            {
                return 0;
            }
            return data[0];
        }

        protected override byte[] InnerWrite(int result)
        {
            // Writes are refused by throwing.
            throw new NotSupportedException();
        }
    }
}
