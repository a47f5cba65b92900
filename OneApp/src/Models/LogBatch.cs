/*
 * A log entry list that starts empty, and a separate class holding a batch ID.
 */
namespace OneApp.Models;

public class LogBatchIn
{
    public List<LogEntry> Logs { get; set; }
    public LogBatchIn()
    {
        Logs = [];
    }
}

public class LogBatchOut
{
    public string? BatchID { get; set; }
    public LogBatchOut() { }
}
