/*
 * Wraps a product's IoT status, and its text form is the enum member's name.
 */
using OneApp.Core.Enums.ProductControl;

namespace OneApp.Core.Models.Iot
{
    public class ProductIotStatus
    {
        public IotStatus Status { get; set; }

        public override string ToString()
        {
            return Status.ToString();
        }
    }
}
