namespace OneApp.Core.Models.Warranty
{
    using System;

    /// <summary>
    /// Service call class for warranty request.
    /// </summary>
    public class WarrantyRequestStatus
    {
        /// <summary>
        /// Gets or sets the order number.
        /// </summary>
        public string OrderNumber { get; set; }

        /// <summary>
        /// Gets or sets the when the warranty was created.
        /// </summary>
        public DateTime Created { get; set; }

        /// <summary>
        /// Gets or sets the last updated.
        /// </summary>
        public DateTime LastUpdated { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether request is Active.
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Gets or sets the reference number.
        /// </summary>
        public string ReferenceNumber { get; set; }

        /// <summary>
        /// Gets or sets the type of the warranty request.
        /// </summary>
        public WarrantyType Type { get; set; }

        /// <summary>
        /// Gets or sets the status of the warranty request.
        /// </summary>
        public WarrantyStatus Status { get; set; }

        /// <summary>
        /// Gets or sets the conclusion of the warranty request.
        /// </summary>
        public WarrantyConclusion? Conclusion { get; set; }

        /// <summary>
        /// Gets or sets the product related to the warranty request.
        /// </summary>
        public WarrantyProduct Product { get; set; }

        /// <summary>
        /// Gets or sets the customer description of the fault.
        /// </summary>
        public string CustomerFaultDescription { get; set; }

        /// <summary>
        /// Gets or sets the history of different parcels.
        /// </summary>
        public Parcel[] Parcels { get; set; }

        /// <summary>
        /// Gets or sets the customer related to the warranty request.
        /// </summary>
        public WarrantyCustomer Customer { get; set; }
    }
}
