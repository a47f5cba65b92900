/*
 * Identifies the parties to a customer service event: the service user, the customer, the partner
 * and the store. The user ids are optional.
 */
using System;

namespace OneApp.Core.Models.Impersonation
{
    public class CustomerServiceEventContext
    {
        public string ServiceUserEmail { get; set; }

        public Guid? ServiceUserId { get; set; }

        public string CustomerEmail { get; set; }

        public Guid? CustomerUserId { get; set; }

        public string PartnerId { get; set; }

        public string StoreId { get; set; }
    }
}
