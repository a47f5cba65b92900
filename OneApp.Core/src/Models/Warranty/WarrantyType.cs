/*
 * Warranty types; Standard follows Repair implicitly as 4.
 */
namespace OneApp.Core.Models.Warranty;

public enum WarrantyType
{
    Unknown = 0,
    Sparepart = 1,
    Return = 2,
    Repair = 3,
    Standard
}
