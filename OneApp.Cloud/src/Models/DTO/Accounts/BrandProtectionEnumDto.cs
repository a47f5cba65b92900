/*
 * Brand protection kinds; Unknown is 0, so an unset value reads as Unknown.
 */
namespace OneApp.Cloud.Models.DTO.Accounts
{
    internal enum BrandProtectionEnumDto
    {
        Unknown,
        Theft,
        NonAuthentic
    }
}
