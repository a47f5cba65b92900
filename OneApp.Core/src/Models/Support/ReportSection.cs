namespace OneApp.Core.Models.Support
{
    /// <summary>
    /// Named group of report entries; the given entries array is stored as is.
    /// </summary>
    public class ReportSection
    {
        public ReportSection(string name, params ReportValue[] entries)
        {
            Name = name;
            Values = entries;
        }

        public string Name { get; set; }
        public ReportValue[] Values { get; set; }
    }
}
