/*
 * Outcome wrapper carrying a value, a success flag, an exception on failure, and whether the
 * failure needs a disconnect; FromResultBlock converts the value type while keeping a failure's
 * exception.
 */
namespace OneApp.Core.Models
{
    using System;

    public class ResultBlockWithException<TValue>
    {
        /// <summary>
        /// A success that carries no value.
        /// </summary>
        public ResultBlockWithException()
            : this(default(TValue))
        {
        }

        public ResultBlockWithException(TValue value)
        {
            IsSuccess = true;
            Value = value;
        }

        /// <summary>
        /// Passing false attaches a bare Exception, so Failed() and this path still yield a
        /// non-null Exception.
        /// </summary>
        public ResultBlockWithException(bool isSuccess, TValue value = default)
        {
            IsSuccess = isSuccess;
            Value = value;
            if (!isSuccess)
            {
                Exception = new Exception();
            }
        }

        /// <summary>
        /// IsSuccess is false whatever exception is passed, and the given value is kept alongside
        /// it.
        /// </summary>
        public ResultBlockWithException(Exception exception, TValue value = default)
        {
            Exception = exception;
            IsSuccess = false;
            Value = value;
        }

        public bool IsSuccess { get; }

        public TValue Value { get; }

        public Exception Exception { get; }

        /// <summary>
        /// Whether a failure leaves the connection in a state that needs a disconnect; true unless
        /// the failure says otherwise.
        /// </summary>
        public bool DisconnectionRequired { get; private init; } = true;

        /// <summary>
        /// On failure convert is not called and only the exception is forwarded, so
        /// DisconnectionRequired returns to its default true; on success convert maps the value.
        /// </summary>
        public static ResultBlockWithException<TValue> FromResultBlock<TOrigin>(ResultBlockWithException<TOrigin> resultBlock, Func<TOrigin, TValue> convert)
        {
            if (!resultBlock.IsSuccess)
            {
                return new ResultBlockWithException<TValue>(resultBlock.Exception, default);
            }

            return new ResultBlockWithException<TValue>(convert(resultBlock.Value));
        }

        public static ResultBlockWithException<TValue> Success(TValue result) => new(result);

        public static ResultBlockWithException<TValue> Failed() => new(false, default);

        /// <summary>
        /// The only member that sets DisconnectionRequired, through its init accessor, so the only
        /// way to get false.
        /// </summary>
        public static ResultBlockWithException<TValue> Failed(Exception exception, TValue defaultValue = default, bool disconnectionRequired = true) =>
            new(exception, defaultValue) { DisconnectionRequired = disconnectionRequired };
    }
}
