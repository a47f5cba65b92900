/*
 * Exception type that only passes a caller-supplied message on to Exception.
 */
using System;

namespace OneApp.Core.Models.Exceptions
{
    public class ProductAlreadyConnectedException : Exception
    {
        public ProductAlreadyConnectedException(string message) : base(message)
        {
        }
    }
}
