/*
 * Describes how a customer service event ended: its completion type, the installer's reference and
 * comment, the store, and each product handled with its action.
 */
using System.Collections.Generic;

namespace OneApp.Core.Models.Impersonation
{
    public class CustomerServiceEvent
    {
        public CustomerServiceEventCompletionType CompletionType { get; set; }
        public string InstallerReference { get; set; }
        public string InstallerComment { get; set; }
        public string StoreId { get; set; }
        public string StoreName { get; set; }
        /// <summary>
        /// Never initialized here, so it stays null until it is assigned.
        /// </summary>
        public List<CustomerServiceEventProduct> Products { get; set; }
    }
}
