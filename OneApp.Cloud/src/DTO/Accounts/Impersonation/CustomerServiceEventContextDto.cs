using System;

namespace OneApp.Cloud.DTO.Accounts.Impersonation;

/// <summary>
/// Who is served and by whom, as the cloud reports it when account control is finalised.
/// </summary>
public class CustomerServiceEventContextDto
{
    public string CustomerEmail { get; set; }

    public Guid? CustomerUserId { get; set; }

    public string PartnerId { get; set; }

    public string ServiceUserEmail { get; set; }

    public Guid? ServiceUserId { get; set; }

    public string StoreId { get; set; }
}
