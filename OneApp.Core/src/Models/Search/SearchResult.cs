/*
 * Represents a search outcome built on Observation<string>, with the query stored as the result.
 * Because the constructor is private, instances come only from Success, Fail and Empty. Fail also
 * keeps the exception, and Empty builds a new empty-query result on each read.
 */
using System;
using OneApp.Core.Models.Common;

namespace OneApp.Core.Models.Search
{
    public class SearchResult : Observation<string>
    {
        private SearchResult(string query, Exception error = null)
            : base(null, null)
        {
            Result = query;
            Error = error;
        }

        public static SearchResult Empty => new SearchResult(string.Empty);

        public string Query => Result;

        public static SearchResult Success(string query)
        {
            return new SearchResult(query);
        }

        public static SearchResult Fail(string query, Exception exception)
        {
            return new SearchResult(query, exception);
        }
    }
}
