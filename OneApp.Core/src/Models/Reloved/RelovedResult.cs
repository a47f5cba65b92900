/*
 * Holds certification details for a product: model description, colour, production year,
 * certification date and certifier, warranty years and condition level.
 */
using OneApp.Core.Models.Enums;
using System;

namespace OneApp.Core.Models.Reloved
{
    public class RelovedResult
    {
        public string ProductModelDescription { get; set; }
        public string ProductColor { get; set; }
        public int ProductionYear { get; set; }
        public DateTime CertifiedDate { get; set; }
        public string CertifiedBy { get; set; }
        public int WarrantyYears { get; set; }
        public RelovedConditionEnum ConditionLevel { get; set; }
    }
}
