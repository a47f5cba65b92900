/*
 * Fronts an optional ApiProperty and supplies the connection state for writes from the delegate
 * given at construction. It is queried on every write. Without an ApiProperty, reads yield the
 * type's default value and writes yield false.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.Core.Models.Product.Common
{
    public class ProductProperty<TValue>
    {
        readonly Func<bool> _isConnectedFunc;

        public ProductProperty(Func<bool> isConnected)
        {
            _isConnectedFunc = isConnected;
        }

        /// <summary>
        /// Handlers go straight onto the ApiProperty set at that moment. A handler added while it
        /// is null is dropped, and replacing the ApiProperty leaves earlier handlers on the old
        /// instance.
        /// </summary>
        public event EventHandler<TValue> ValueChanged
        {
            add
            {
                var apiProperty = ApiProperty;
                if (apiProperty != null)
                    apiProperty.ValueChanged += value;
            }
            remove
            {
                var apiProperty = ApiProperty;
                if (apiProperty != null)
                    apiProperty.ValueChanged -= value;
            }
        }

        public ApiProperty<TValue> ApiProperty { get; set; }

        /// <summary>
        /// A null ApiProperty gives default(TValue), for example 0 for int or null for a reference
        /// type.
        /// </summary>
        public async Task<TValue> ReadAsync(CancellationToken token = default) => await (ApiProperty?.ReadAsync(token) ?? Task.FromResult(default(TValue)));

        /// <summary>
        /// The connection delegate is not called when ApiProperty is null; false is returned
        /// instead.
        /// </summary>
        public async Task<bool> WriteAsync(TValue value, CancellationToken token = default) => await (ApiProperty?.WriteAsync(value, _isConnectedFunc(), token) ?? Task.FromResult(false));
    }
}
