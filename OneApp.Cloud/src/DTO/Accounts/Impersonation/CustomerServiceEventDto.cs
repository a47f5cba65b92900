using System.Collections.Generic;
using OneApp.Core.Models.Impersonation;

namespace OneApp.Cloud.DTO.Accounts.Impersonation;

/// <summary>
/// What the installer did for the customer, sent when account control is finalised.
/// </summary>
public class CustomerServiceEventDto
{
    public CustomerServiceEventCompletionType CompletionType { get; set; }

    public string InstallerReference { get; set; }

    public string InstallerComment { get; set; }

    public string StoreId { get; set; }

    public string StoreName { get; set; }

    public List<CustomerServiceEventProductDto> Products { get; set; }
}
