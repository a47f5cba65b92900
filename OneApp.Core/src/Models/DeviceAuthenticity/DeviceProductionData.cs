namespace OneApp.Core.Models.DeviceAuthenticity
{
    /// <summary>
    /// Production data is valid only when it holds non-whitespace text; the default empty string is
    /// invalid.
    /// </summary>
    public class DeviceProductionData
    {
        public bool IsValid => !string.IsNullOrWhiteSpace(ProductionData);

        public string ProductionData { get; set; } = string.Empty;
    }
}
