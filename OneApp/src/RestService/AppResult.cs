/*
 * Generic REST reply envelope: a success message, a list of code and message errors, and a typed
 * data payload.
 */
using System.Collections.Generic;
using OneApp.Resources;

namespace OneApp.RestService
{
    public class AppResult<T>
    {
        public string SuccessMessage { get; set; }
        public List<ErrorMessage> ErrorMessages { get; set; }
        public T Data { get; set; }
    }

    public class ErrorMessage
    {
        public string Code { get; set; }
        public string Message { get; set; }
    }
}
