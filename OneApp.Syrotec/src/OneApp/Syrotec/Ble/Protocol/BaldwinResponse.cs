namespace OneApp.Syrotec.Ble.Protocol
{
    using System;

    /// <summary>
    /// Generic response type for Baldwin Protocol request/response
    /// </summary>
    internal struct BaldwinResponse<T>
        where T : class
    {
        /// <summary>
        /// Only the success constructor sets this; every failure or fire-and-forget result carries
        /// null.
        /// </summary>
        private readonly T data;

        internal BaldwinResponse(T data)
        {
            this.data = data;
            this.Status = BaldwinResponseStatus.Success;
            this.ErrorMessage = null;
        }

        /// <summary>
        /// Used for every non-data outcome, including FireAndForgetSuccess, whose message is null.
        /// </summary>
        internal BaldwinResponse(BaldwinResponseStatus status, string message)
        {
            this.data = null;
            this.Status = status;
            this.ErrorMessage = message;
        }

        /// <summary>
        /// Gets data from a successful response
        /// </summary>
        internal readonly T Data => this.data;

        /// <summary>
        /// Gets the status of the Baldwin response
        /// </summary>
        internal BaldwinResponseStatus Status { get; }

        /// <summary>
        /// Success means either data arrived or a fire-and-forget write completed; a Success status
        /// with null data counts as unsuccessful.
        /// </summary>
        internal bool IsSuccess => this.Data != null || this.Status == BaldwinResponseStatus.FireAndForgetSuccess;

        /// <summary>
        /// Gets the Error Message of the Baldwin response
        /// </summary>
        internal string ErrorMessage { get; }

        public override string ToString()
        {
            // When there is no error message the text shows just a comma before "Data:".
            return $"Status: {this.Status}, {(string.IsNullOrWhiteSpace(this.ErrorMessage) ? string.Empty : ", " + this.ErrorMessage + " " )} Data: {this.Data}";
        }

        /// <summary>
        /// Gets the Data, if unsuccessful, an exception is thrown
        /// </summary>
        internal T GetDataOrThrowException()
        {
            // For a fire-and-forget result this does not throw but returns null, so callers may
            // still get no data.
            this.ThrowExceptionOnNonSuccess();
            return this.Data;
        }

        internal void ThrowExceptionOnNonSuccess()
        {
            if (!this.IsSuccess)
            {
                // Keeps the exception text readable when a failure was built with no message.
                var errorMessage = string.IsNullOrEmpty(this.ErrorMessage) ? "[no error message]" : this.ErrorMessage;
                throw new Exception($"Unsuccessful Baldwin request. Status is: {this.Status}, Error Message is: {errorMessage}");
            }
        }
    }
}
