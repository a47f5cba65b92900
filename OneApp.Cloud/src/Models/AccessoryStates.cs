/*
 * Accessory state strings; nameof makes each value equal its constant's name, so renaming one
 * changes its value.
 */
namespace OneApp.Cloud.Models
{
    public static class AccessoryStates
    {
        public const string NoDataSupplied = nameof(NoDataSupplied);
        public const string Unknown = nameof(Unknown);
        public const string Observation = nameof(Observation);
        public const string Updated = nameof(Updated);
        public const string Failed = nameof(Failed);
    }
}
