/*
 * Records an error description and an optional exception, stamped with the local time of creation,
 * and renders them as text. The text is the description line, skipped when blank, followed by one
 * numbered line per exception in the inner-exception chain.
 */
using System;
using System.Text;

namespace OneApp.Core.Models.Product.Software.Developer
{
    public class DeveloperOtaErrorInfo
    {
        public DeveloperOtaErrorInfo(string errorDescription, Exception exception = null)
        {
            TimeStamp = DateTime.Now;
            ErrorDescription = errorDescription;
            Exception = exception;
        }

        public DateTime TimeStamp { get; }

        public string ErrorDescription { get; }

        public Exception Exception { get; }

        public string GetErrorAsFormattedText()
        {
            StringBuilder sb = new StringBuilder();
            
            if (!string.IsNullOrWhiteSpace(ErrorDescription))
            {
                sb.AppendLine(ErrorDescription);
            }

            // Walks from the outermost exception inward. For example, an exception wrapping one
            // inner exception gives "1. outer message" then "2. inner message". With neither a
            // description nor an exception, the result is an empty string.
            var count = 0;
            for (Exception ex = Exception; ex != null; ex = ex.InnerException)
            {
                count++;
                sb.AppendLine($"{count}. {ex.Message}");
            }

            return sb.ToString();
        }
    }
}
