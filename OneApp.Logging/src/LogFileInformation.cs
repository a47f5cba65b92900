namespace OneApp.Logging
{
    using System;

    /// <summary>
    /// A log file on disk and when it was last written.
    /// </summary>
    public class LogFileInformation
    {
        public LogFileInformation(string path, DateTime lastModified)
        {
            Path = path;
            LastModified = lastModified;
        }

        public string Path { get; }

        public DateTime LastModified { get; }
    }
}
