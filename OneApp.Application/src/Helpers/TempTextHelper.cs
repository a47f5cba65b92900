using System;

namespace OneApp.Application.Helpers
{
    /// <summary>
    /// This class has functions that can be used while we still have a mix between translated and untranslated copy.
    /// When you remove a usage of this class, make sure to delete the class if it's not being used anymore.
    /// </summary>
    public static class TempTextHelper
    {
        /// <summary>
        /// Puts one blank line between the header and the body.
        /// </summary>
        public static string ConcatHeaderAndBody(string header, string body)
        {
            return header + Environment.NewLine + Environment.NewLine + body;
        }

        /// <summary>
        /// Drops the header by returning the body unchanged.
        /// </summary>
        public static string RemoveHeader(string body)
        {
            return body;
        }

        /// <summary>
        /// Joins the header and the body into one sentence, for example "A" and "B" give "A. B".
        /// </summary>
        public static string KeepConcat(string header, string body)
        {
            return header + ". " + body;
        }
    }
}
