/*
 * Plain data holder describing a peripheral device: its name, numeric id, type and product type,
 * and its type, serial and item numbers.
 */
namespace OneApp.Core.Models.Product
{
    public class DevicePeripheralInfo
    {
        public string Name { get; set; }
        public int Id { get; set; }
        public string Type { get; set; }
        public string ProductType { get; set; }
        public string TypeNumber { get; set; }
        public string SerialNumber { get; set; }
        public string ItemNumber { get; set; }
    }
}
