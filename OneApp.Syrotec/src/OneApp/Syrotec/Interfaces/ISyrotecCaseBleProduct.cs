namespace OneApp.Syrotec.Interfaces
{
    /// <summary>
    /// Marks the BLE product of a Syrotec charging case.
    /// </summary>
    public interface ISyrotecCaseBleProduct
    {
    }
}
