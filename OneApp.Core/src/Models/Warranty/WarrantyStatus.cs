/*
 * Case statuses pinned 0 to 8; Closed, InReview and ProductReceived follow implicitly as 9, 10 and
 * 11.
 */
namespace OneApp.Core.Models.Warranty;

public enum WarrantyStatus
{
    Unknown = 0,
    Created = 1,
    WaitingForProductReception = 2,
    ProductReceivedAtPartner = 3,
    ProcessingAtPartner = 4,
    WaitingAtPartner = 5,
    WaitingForCustomer = 6,
    ProductShippedFromPartner = 7,
    Completed = 8,
    Closed,
    InReview,
    ProductReceived
}
