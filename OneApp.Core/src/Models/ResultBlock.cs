/*
 * Success-or-failure wrapper whose Result is readable either way; a failure may carry a result
 * too.
 */
namespace OneApp.Core.Models
{
    public class ResultBlock<T>
    {
        private readonly T _result;

        /// <summary>
        /// Used by Failed(): IsSuccess is false and Result stays default(T), such as null or 0.
        /// </summary>
        private ResultBlock()
        {
            _result = default;
            IsSuccess = false;
        }

        private ResultBlock(T result, bool isSuccess)
        {
            _result = result;
            IsSuccess = isSuccess;
        }

        public bool IsSuccess { get; }

        public T Result => _result;

        public static ResultBlock<T> Success(T result) => new ResultBlock<T>(result, true);

        public static ResultBlock<T> Failed() => new ResultBlock<T>();

        public static ResultBlock<T> Failed(T result) => new ResultBlock<T>(result, false);
    }
}
