/*
 * Wraps a value's read and write operations, which are supplied as delegates, together with a
 * change event. The event fires only when a caller invokes RaiseValueChanged; reads and writes
 * never raise it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.Core.Models.Product.Common
{
    public class ApiProperty<TValue>
    {
        readonly Func<CancellationToken, Task<TValue>> _readFunc;
        readonly Func<TValue, bool, CancellationToken, Task<bool>> _writeFunc;

        public ApiProperty(Func<CancellationToken, Task<TValue>> read, Func<TValue, bool, CancellationToken, Task<bool>> write)
        {
            _readFunc = read;
            _writeFunc = write;
        }

        public event EventHandler<TValue> ValueChanged;

        /// <summary>
        /// The caller's connection state is passed through unchanged, so the write delegate decides
        /// how to act when disconnected.
        /// </summary>
        public async Task<bool> WriteAsync(TValue value, bool isConnected, CancellationToken token = default) => await _writeFunc(value, isConnected, token);
        public async Task<TValue> ReadAsync(CancellationToken token = default) => await _readFunc(token);

        /// <summary>
        /// Does nothing when there are no subscribers.
        /// </summary>
        public void RaiseValueChanged(TValue value) => ValueChanged?.Invoke(this, value);
    }
}
