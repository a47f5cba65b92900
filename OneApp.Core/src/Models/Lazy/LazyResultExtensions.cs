using System;
using System.Threading.Tasks;

namespace OneApp.Core.Models.Lazy
{
    /// <summary>
    /// Reads a LazyResultBlock value, waiting only when no usable value is present yet.
    /// </summary>
    public static class LazyResultExtensions
    {
        // Used to avoid awaiting twice, but still requiring a value
        public static async Task<TValue> GetValueAsync<TValue>(this LazyResultBlock<TValue> resultBlock)
        {
            // A non-null value that is already successful is returned without awaiting.
            if (resultBlock.Result.Value != null && !resultBlock.Result.Value.Equals(null) && resultBlock.Result.IsSuccess)
            {
                return resultBlock.Result.Value;
            }
            // reference to Equals, because IsNullOrEmpty was not available
            else if (resultBlock.Result.Value == null || resultBlock.Result.Value.Equals(null))
            {
                // Null value means the task may still be pending, so await it and keep the value
                // only on success.
                ResultBlockWithException<TValue> result = await resultBlock.ValueTask;
                return result.IsSuccess ? result.Value : default(TValue);
            }

            // A non-null value from a failed result returns default without awaiting.
            return default(TValue);
        }
    }
}
