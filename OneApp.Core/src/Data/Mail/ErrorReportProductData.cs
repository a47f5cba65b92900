namespace OneApp.Core.Data.Mail;

public class ErrorReportProductData
{
    public string? ProductType { get; set; }
    public string? SerialNumber { get; set; }
}
