namespace OneApp.Models;

/// <summary>
/// Exception fields attached to each log entry; LogEntry fills every one with the text "null".
/// </summary>
public class ExceptionDetails
{
    public string? Type { get; set; }
    public string? Message { get; set; }
    public string? ClassName { get; set; }
    public string? MethodName { get; set; }
    public string? FullExceptionDetail { get; set; }
    public ExceptionDetails() { }
}
