/*
 * Holds either a result on success or an error on failure; the unused side keeps its default
 * value.
 */
namespace OneApp.Core.Models
{
    public class ResultBlockWithError<TResult, TError>
    {
        private readonly TResult _result;

        private ResultBlockWithError(TError error)
        {
            _result = default;
            IsSuccess = false;
            Error = error;
        }

        /// <summary>
        /// Success path: Error is not assigned, so it stays default(TError), such as null for a
        /// reference type.
        /// </summary>
        private ResultBlockWithError(TResult result)
        {
            _result = result;
            IsSuccess = true;
        }

        public bool IsSuccess { get; }

        public TResult Result => _result;

        public TError Error { get; }

        public static ResultBlockWithError<TResult, TError> Success(TResult result) => new(result);

        public static ResultBlockWithError<TResult, TError> Failed(TError error) => new(error);
    }
}
