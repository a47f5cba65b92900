namespace OneApp.Core.Models.Support
{
    /// <summary>
    /// One labelled entry in a report section; the value may be null.
    /// </summary>
    public class ReportValue
    {
        public ReportValue(string text, string? value)
        {
            Text = text;
            Value = value;
        }

        public string Text { get; set; }
        public string? Value { get; set; }
    }
}
