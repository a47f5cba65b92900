/*
 * Settable product details for a warranty case; the type id may be null.
 */
namespace OneApp.Core.Models.Warranty
{
    using System;

    public class WarrantyProduct
    {
        public string SerialNumber { get; set; }

        public string MaterialDescription { get; set; }

        public Guid? ProductTypeId { get; set; }
    }
}
