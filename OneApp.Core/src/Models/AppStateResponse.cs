/*
 * Carries the selected product, all product names and a debug string, and formats them for
 * logging.
 */
namespace OneApp.Core.Models
{
    public class AppStateResponse : SimulationCommandResponse
    {
        public string SelectedProduct { get; set; }

        public string[] AllProducts { get; set; }

        public override string ToString()
        {
            // Throws if AllProducts is null, because string.Join rejects a null array.
            return $"Products: [{string.Join(",", AllProducts)}, Selected: [{SelectedProduct}] DebugMessage: {DebugString}";
        }

        public string DebugString { get; set; } = string.Empty;
    }
}
