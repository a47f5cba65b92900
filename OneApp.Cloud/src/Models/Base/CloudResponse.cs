namespace OneApp.Cloud.Models.Base;

/// <summary>
/// A cloud call's outcome as handed to the app, with Data already converted from the DTO.
/// </summary>
public class CloudResponse<T>
{
    public T Data { get; set; }

    public bool IsSuccess { get; set; }

    public bool IsNotFound { get; set; }

    public bool IsForbidden { get; set; }

    public string ErrorCode { get; set; }

    public string ErrorMessage { get; set; }

    /// <summary>
    /// Null unless the call failed with a message or code; a response that was never sent has none.
    /// </summary>
    public string Error => ErrorMessage ?? ErrorCode;
}
