/*
 * Warranty case outcomes, each pinned to an explicit value from Unknown 0 to SparepartShipped 8.
 */
namespace OneApp.Core.Models.Warranty;

public enum WarrantyConclusion
{
    Unknown = 0,
    NoConclusion = 1,
    ReplacementProductShipped = 2,
    WarrantyRequestRejected = 3,
    NotCoveredByWarranty = 4,
    NoFaultFound = 5,
    Repaired = 6,
    RepairSolutionProvided = 7,
    SparepartShipped = 8,
}
