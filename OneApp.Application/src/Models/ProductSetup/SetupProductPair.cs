/*
 * Groups two setup products into a pair; both come from the constructor but can be replaced later
 * through their setters.
 */
using OneApp.Core.Interfaces.Setup;

namespace OneApp.Application.Models.ProductSetup;

public class SetupProductPair(ISetupProduct firstProduct, ISetupProduct secondProduct) : ISetupProductPair
{
    public ISetupProduct FirstProduct { get; set; } = firstProduct;
    public ISetupProduct SecondProduct { get; set; } = secondProduct;
}
